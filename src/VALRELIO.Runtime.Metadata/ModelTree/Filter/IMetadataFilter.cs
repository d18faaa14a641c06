namespace VALRELIO.Runtime.Metadata.ModelTree.Filter
{
    /// <summary>
    /// 元数据节点转换的过滤器
    /// 过滤器可以过滤掉一些不需要的节点、节点的属性或属性值
    /// 将过滤过的节点转换到树形节点结构Tree Node
    /// </summary>
    public interface IMetadtaFilter
    {
        /// <summary>
        /// Match takes object, so implementations must handle any type, and null.
        /// </summary>
        bool Match(object value);
    }
}
