namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 鉴权的字段类型
    /// </summary>
    public enum DataObjectType
    {
        /// <summary>
        /// 业务对象
        /// </summary>
        Entity,
        /// <summary>
        /// 组织对象
        /// </summary>
        OrganizationObject,
        /// <summary>
        /// 数据库对象
        /// </summary>
        DatabaseObject,
        /// <summary>
        /// 数值范围
        /// </summary>
        NumericalRange,
        /// <summary>
        /// 日期范围
        /// </summary>
        DateRange,
        /// <summary>
        /// 数据无关姓
        /// </summary>
        DataIndependent
    }
}
