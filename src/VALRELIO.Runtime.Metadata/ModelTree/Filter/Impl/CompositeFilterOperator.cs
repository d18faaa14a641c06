namespace VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl
{
    /// <summary>
    /// 复合过滤器的匹配条件
    /// 当条件为AND: 需要所有过滤器都返回成功
    /// 当条件为OR: 只要有一个过滤器返回成功即可
    /// </summary>
    public enum CompositeFilterOperator
    {
        /// <summary>
        /// If the filters return true and false, And yields false and Or yields true.
        /// </summary>
        And,
        Or,
    }
}
