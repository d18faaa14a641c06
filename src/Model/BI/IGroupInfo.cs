using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 表示一个维度组
    /// </summary>
    public interface IGroupInfo : IMetadataObject
    {
        /// <summary>
        /// 数据仓库中持久存储本维度组信息的表名称
        /// </summary>
        string DwTable { get; set; }

        /// <summary>
        /// 分区方式
        /// </summary>
        PartitionType PartitionType { get; set; }

        /// <summary>
        /// 存放分区数据的路径
        /// </summary>
        string PartitionPath { get; set; }

        /// <summary>
        /// 度量集合
        /// </summary>
        MetadataList<IMeasureInfo> Measures { get; }

        /// <summary>
        /// 维度集合
        /// 如果引用日期维度，应该是引用日期的维度
        /// </summary>
        MetadataList<IDimRefInfo> Dims { get; }

        string EntityName { get; set; }

        IEntityInfo Entity { get; }
    }
}
