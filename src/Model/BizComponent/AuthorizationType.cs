namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public enum AuthorizationType
    {
        None,
        /// <summary>
        /// 实例鉴权
        /// </summary>
        ObjectInstance,
        /// <summary>
        /// 条件鉴权
        /// </summary>
        PropertyCondition
    }
}
