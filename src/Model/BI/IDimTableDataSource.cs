namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 表示包含了维度表数据来源信息的接口，联合使用SourceName,SourceKey,SourceValue, Where这四个属性可以
    /// 得到表名，外键字段名，主键字段名以及WHERE条件
    /// </summary>
    public interface IDimTableDataSource
    {
        /// <summary>
        /// 数据来源,实际上就是实体的FullName或者邓小来源的名称
        /// </summary>
        string SourceName { get; set; }


        /// <summary>
        /// 数据来源的关键字段,比如DataDict的Key,实体的主键
        /// </summary>
        string SourceKey { get; set; }

        /// <summary>
        /// 数据来源的值字段,比如DataDict的Value,实体的的属性值
        /// </summary>
        string SourceValue { get; set; }

        /// <summary>
        /// 用于生成Dw数据来源的查询条件
        /// </summary>
        string Where { get; set; }
    }
}
