using System;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizComponent
{
    /// <summary>
    /// Attribute that attaches a <see cref="DefaultActivityUniqueValueValidator"/> to a property.
    /// </summary>
    internal class DefaultActivityUniqueValidatorAttribute : ValidatorAttribute
    {
        #region Protected Methods

        /// <summary>
        /// Creates the runtime validator described by the attribute.
        /// </summary>
        /// <param name="targetType">The type of object that will be validated by the validator.</param>
        /// <returns>The created validator.</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DefaultActivityUniqueValueValidator();
        }

        #endregion
    }
}
