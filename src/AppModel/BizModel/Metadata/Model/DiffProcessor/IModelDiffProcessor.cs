using System.Xml;
using VALRELIO.Runtime.Metadata.Model.Serialize;
namespace VALRELIO.Runtime.Metadata.Model.DiffProcessor
{
    public interface IModelDiffProcessor
    {
        XmlDocument MergeModel(XmlDocument differenceDoc, XmlDocument sysDoc);
        XmlDocument SplitModel(XmlDocument customDoc, XmlDocument sysDoc);
    }
}
