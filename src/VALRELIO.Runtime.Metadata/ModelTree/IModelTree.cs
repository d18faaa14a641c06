namespace VALRELIO.Runtime.Metadata.ModelTree
{
    /// <summary>
    /// 模块树
    /// </summary>
    public interface IModelTree
    {
        string ModelTreeId { get; }

        /// <summary>
        /// 根节点
        /// </summary>
        IModelTreeNode[] Nodes { get; }
    }
}
