using System;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    /// <summary>
    /// Attribute that attaches a <see cref="BizFormPagesValueValidator"/> to a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true, Inherited=false)]
    public class BizFormPagesValidatorAttribute : ValidatorAttribute
    {
        #region Protected Methods

        /// <summary>
        /// Creates the runtime validator described by the attribute.
        /// </summary>
        /// <param name="targetType">The type of object that will be validated by the validator.</param>
        /// <returns>The created validator.</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new BizFormPagesValueValidator();
        }

        #endregion
    }
}
