/*
 * Declares the property attribute that attaches QueryPropertyNameIsFilterableValueValidator to a
 * metadata property. Its only member is the factory the validation framework calls to obtain that
 * validator.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.WindowView;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    #region QueryPropertyNameIsFilterableValidatorAttribute
    /// <summary>
    /// 描述元数据步路的验证器特性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class QueryPropertyNameIsFilterableValidatorAttribute : ValidatorAttribute
    {
        #region Methods

        /// <summary>
        /// 创建验证器对象
        /// </summary>
        /// <param name="targetType">目标类型</param>
        /// <returns>验证器对象</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // targetType is not consulted, so every property carrying this attribute gets its own
            // new instance of the same validator.
            return new QueryPropertyNameIsFilterableValueValidator();
        }

        #endregion
    }
    #endregion
}
