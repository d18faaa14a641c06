/*
 * Checks that a name stored on a metadata object matches a property of the entity that encloses
 * it. The attribute's factory supplies a PropertyNameValueValidator. DoValidate takes the string
 * value and the owning metadata object, climbs to the nearest IEntityInfo with
 * MetadataUtils.GetParent, and logs the default message when no property of that entity has the
 * name.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.WindowView;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    #region PropertyNameValidatorAttribute
    /// <summary>
    /// 描述元数据步路的验证器特性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PropertyNameValidatorAttribute : ValidatorAttribute
    {
        #region Methods

        /// <summary>
        /// 创建验证器对象
        /// </summary>
        /// <param name="targetType">目标类型</param>
        /// <returns>验证器对象</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // targetType is ignored, and every call yields a fresh validator.
            return new PropertyNameValueValidator();
        }

        #endregion
    }
    #endregion
    #region PropertyNameValueValidator
    /// <summary>
    /// 路径命名的验证器
    /// </summary>
    public class PropertyNameValueValidator : AbstractMetadataValidator
    {
        #region Properties
        /// <summary>
        /// 获取验证失败的消息模板。
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PropertyNameValueValidatorValidatorDefaultMessageTemplate; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 执行验证。
        /// </summary>
        /// <param name="objectToValidate">要验证的值。</param>
        /// <param name="currentTarget">要验证的对象。</param>
        /// <param name="validationUri">当前被验证的对象的URI路径。</param>
        /// <param name="validationResults">验证结果。</param>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // The parent lookup needs a metadata object, so targets of any other kind are skipped.
            IMetadataObject root = currentTarget as IMetadataObject;
            if (root != null)
            {
                string name = objectToValidate as string;
                // Null or empty names are not reported here. Only a name that is present but does
                // not resolve counts as an error.
                if (!string.IsNullOrEmpty(name))
                {
                    IEntityInfo model = MetadataUtils.GetParent<IEntityInfo>(root);
                    // String == is ordinal and case-sensitive, so "Code" does not match a property
                    // named "code".
                    var flag = model.Properties.Any(p => p.Name == name);
                    if (!flag)
                    {
                        // Only the value and the URI are passed to the message template.
                        this.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }

            }
        }

        #endregion
    }
    #endregion
}
