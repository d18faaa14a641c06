namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 元数据对象
    /// </summary>
    public interface IMetadataObject : IOwnerAware, IInheritSupport
    {
        /// <summary>
        /// 元数据对象的标识符
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 多语言别名
        /// </summary>
        IMultilingualField Alias { get; set; }

        /// <summary>
        /// 多语言描述
        /// </summary>
        IMultilingualField Description { get; set; }

        /// <summary>
        /// 扩展数据集合
        /// </summary>
        IExtendDataList ExtData { get; }

        /// <summary>
        /// 是否用户自定义元数据（非子系统）
        /// </summary>
        bool IsUserDefine { get; set; }

        /// <summary>
        /// 对象反序列化完成后调用
        /// </summary>
        void AfterLoad();
    }
}
