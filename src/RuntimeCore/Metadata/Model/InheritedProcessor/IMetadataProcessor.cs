/*
 * Declares merge and patch steps over two XML nodes; both return void, so any result shows only as
 * changed state.
 */
using System.Xml;
namespace VALRELIO.Runtime.Metadata.Model.InheritedProcessor
{
    public interface IMetadataProcessor
    {
        void MergeMetadata(XmlNode node1, XmlNode node2);
        void PatchMetadata(XmlNode node1, XmlNode node2);
    }
}
