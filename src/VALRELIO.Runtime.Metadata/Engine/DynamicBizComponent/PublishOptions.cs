namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    /// <summary>
    /// 针对发布选项做单独处理.
    /// </summary>
    public class PublishOptions
    {
        /// <summary>
        /// 指定发布时是否同时发布为门户菜单.
        /// </summary>
        public bool IsPublishPortalMenu { get; set; }
    }
}
