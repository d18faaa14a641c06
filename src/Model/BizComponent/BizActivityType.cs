namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public enum BizActivityType
    {
        /// <summary>
        /// 对应页面
        /// </summary>
        UIActivity,
        /// <summary>
        /// 对应服务
        /// </summary>
        ServiceActivity
    }
}
