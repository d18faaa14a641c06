/*
 * Attribute that attaches an OperationEventArgsValidator to a property; it may be applied several
 * times to one property and is not inherited.
 */
using System;

using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Service
{
    [AttributeUsage(
        AttributeTargets.Property,
        AllowMultiple = true,
        Inherited = false)]
    public class OperationEventArgsValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Every call returns a new validator, and targetType plays no part.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new OperationEventArgsValidator();
        }
    }
}
