/*
 * Declares one node of the module tree (a package, a metadata object or a piece of its content),
 * linked to a settable parent and to its children, with a multilingual alias and extended data.
 */
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.ModelTree
{
    /// <summary>
    /// 模块树节点：包、元数据或元数据的内容
    /// </summary>
    public interface IModelTreeNode
    {
        /// <summary>
        /// 节点类型（包为"Package"，元数据为其<see cref="RootObjectType"/>名称）
        /// </summary>
        string NodeType { get; }

        /// <summary>
        /// Tells the node's kind: package, metadata or content.
        /// </summary>
        NodeLevel LevelType { get; }

        /// <summary>
        /// 节点在树中的层次
        /// </summary>
        int Level { get; }

        string Name { get; }

        IMultilingualField Alias { get; }

        string FullName { get; }

        IModelTreeNode Parent { get; set; }

        IModelTreeNode[] Children { get; }

        bool HasChildren { get; }

        IExtendDataList ExtData { get; }
    }
}
