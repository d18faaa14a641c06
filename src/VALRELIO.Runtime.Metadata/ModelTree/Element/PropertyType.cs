namespace VALRELIO.Runtime.Metadata.ModelTree.Element
{
    /// <summary>
    /// 节点属性的类型
    /// 属性值可以是数值、字符串等单个值，也可以是元数据对象列表
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// Property is zero, so a PropertyType that was never assigned means a single value.
        /// </summary>
        Property, // 属性
        ListItem // 列表
    }
}
