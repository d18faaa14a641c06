using System;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm.BizPage
{
    /// <summary>
    /// Attribute that attaches a <see cref="BizPageViewInfoValueValidator"/> to a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true, Inherited=false)]
    public class BizPageViewInfoValidatorAttribute : ValidatorAttribute
    {
        #region Protected Methods

        /// <summary>
        /// Creates the runtime validator described by the attribute.
        /// </summary>
        /// <param name="targetType">The type of object that will be validated by the validator.</param>
        /// <returns>The created validator.</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new BizPageViewInfoValueValidator();
        }

        #endregion
    }
}
