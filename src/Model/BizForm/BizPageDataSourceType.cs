namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务界面数据源类型
    /// </summary>
    public enum BizPageDataSourceType
    {
        /// <summary>
        /// 实体
        /// </summary>
        Entity,

        /// <summary>
        /// 查询
        /// </summary>
        Query
    }
}
