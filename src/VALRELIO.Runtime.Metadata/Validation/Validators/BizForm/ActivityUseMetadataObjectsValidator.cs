/*
 * Provides an attribute that places a BizActivitiesValueValidator on properties; several may
 * decorate one property, and derived classes do not inherit them.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using const_tls2 = VALRELIO.Runtime.Metadata.Validation.ValidatorUtils.ValidatorsResources;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.BizComponent;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    #region BizActivitiesValidatorAttribute
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class BizActivitiesValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BizActivitiesValidatorAttribute()
        {
        }

        /// <param name="targetType"></param>
        /// <returns></returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // The target type is ignored, and each call yields a fresh validator built with no
            // arguments from the attribute.
            return new BizActivitiesValueValidator();
        }
    }
    #endregion
}
