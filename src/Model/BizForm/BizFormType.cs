namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表单类型
    /// </summary>
    public enum BizFormType
    {
        /// <summary>
        /// 单据类型
        /// </summary>
        Bill,

        /// <summary>
        /// 基础资料类型
        /// </summary>
        Dict,

        /// <summary>
        /// 自定义表单类型
        /// </summary>
        Custom,
    }
}
