namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 根元数据对象（实体、表、页面、服务……）
    /// </summary>
    public interface IRootMetadataObject : IMetadataObject, IMetadataEngineAware
    {
        /// <summary>
        /// 命名空间
        /// </summary>
        string Namespace { get; set; }

        /// <summary>
        /// 子系统版本
        /// </summary>
        string SysVersion { get; set; }

        /// <summary>
        /// 完整名（Namespace.Name）
        /// </summary>
        string FullName { get; set; }

        /// <summary>
        /// 根元数据对象类型
        /// </summary>
        RootObjectType ObjectType { get; }

        /// <summary>
        /// 是否为设计态对象
        /// </summary>
        bool DesignMode { get; }
    }
}
