/*
 * Sealed attribute with no AttributeUsage of its own, whose factory returns a
 * PropertyExistSameColumnNameValidator.
 */
using System;

using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// PropertyExistSameColumnNameValidator 属性
    /// </summary>
    public sealed class PropertyExistSameColumnNameValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // A new validator per call, so the clash name recorded by one instance is not seen by
            // another.
            return new PropertyExistSameColumnNameValidator();
        }
    }
}
