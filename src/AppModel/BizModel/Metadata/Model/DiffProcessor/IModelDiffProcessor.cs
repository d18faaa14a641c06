/*
 * Pairs two XmlDocument operations, each run against a system document: MergeModel takes a
 * difference document and SplitModel takes a custom one.
 */
using System.Xml;
namespace VALRELIO.Runtime.Metadata.Model.DiffProcessor
{
    public interface IModelDiffProcessor
    {
        XmlDocument MergeModel(XmlDocument differenceDoc, XmlDocument sysDoc);
        XmlDocument SplitModel(XmlDocument customDoc, XmlDocument sysDoc);
    }
}
