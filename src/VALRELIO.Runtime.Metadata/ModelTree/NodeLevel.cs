namespace VALRELIO.Runtime.Metadata.ModelTree
{
    /// <summary>
    /// 模块树节点的级别，节点按此顺序排列
    /// </summary>
    public enum NodeLevel
    {
        Package,
        Metadata,
        Content,
        /// <summary>
        /// 与<see cref="Package"/>相同
        /// </summary>
        PackageItem = Package
    }
}
