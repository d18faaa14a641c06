namespace VALRELIO.Runtime.Metadata.ModelTree
{
    /// <summary>
    /// 模块树管理器：提供已建立的模块树的节点
    /// </summary>
    public interface IModelTreeManager
    {
        /// <summary>
        /// 获取模块树的节点
        /// </summary>
        /// <param name="treeId">模块树标识</param>
        /// <param name="parentFullName">父节点完整名，为空时返回根节点</param>
        /// <param name="recursiveLevel">包含的子节点层数，0为所有层</param>
        IModelTreeNode[] GetTreeNode(string treeId, string parentFullName, int recursiveLevel = 1);
    }
}
