namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 表示一个主题的元数据接口
    /// </summary>
    public interface IThemeInfo : IRootMetadataObject
    {
        /// <summary>
        /// 维度组的集合，每个维度组中包含一个度量集合，多个维度引用集合，其中的每个维度引用引用自本元数据模型字段的一个维度，
        /// 该维度信息元数据之间存在着一定的引用关系
        /// </summary>
        MetadataList<IGroupInfo> Groups { get; }
    }
}
