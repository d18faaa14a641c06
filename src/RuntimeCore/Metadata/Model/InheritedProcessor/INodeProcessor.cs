/*
 * Extends the metadata processor with node-level merge and patch calls, and defines NodeType.
 */
using System.Xml;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Enums;
namespace VALRELIO.Runtime.Metadata.Model.InheritedProcessor
{
    public interface INodeProcessor : IMetadataProcessor
    {
        void MergeNode(XmlNode node1, XmlNode node2);
        void PatchNode(XmlNode node1, XmlNode node2);
    }
}
namespace VALRELIO.Runtime.Metadata.Model.InheritedProcessor
{
    /// <summary>
    /// LISTATTRIBE is set equal to NODE, so both are 0 and cannot be told apart once parsed; LIST
    /// is 1 and CUSTOM is 2.
    /// </summary>
    public enum NodeType
    {
        NODE,
        LIST,
        CUSTOM,
        LISTATTRIBE = NODE
    }
}
