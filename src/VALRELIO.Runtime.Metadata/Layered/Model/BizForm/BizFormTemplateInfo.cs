/*
 * Defines a business form template: a BizFormInfo subtype registered as root metadata and
 * serialized under "bizFormTemplate".
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    #region BizFormTemplateInfo类

    /// <summary>
    /// 业务表单模板类。用于将通过编辑设置过的表单，返回到应用客户端。
    /// </summary>
    [RootMetadataObject("bizFormTemplate", RootObjectType.BizFormTemplate)]
    [XStreamAlias("bizFormTemplate")]
    public class BizFormTemplateInfo : BizFormInfo, IBizFormTemplateInfo
    {
        /// <summary>
        /// Always reports BizFormTemplate, the same type given in the RootMetadataObject attribute.
        /// </summary>
        public override RootObjectType ObjectType
        {
            get { return RootObjectType.BizFormTemplate; }
        }

        public BizFormTemplateInfo()
        {
        }
    }

    #endregion
}
