/*
 * Attribute that attaches EventNameValidator to a property; it can be applied more than once and
 * is not inherited.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Service
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class EventNameValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Each call returns a new validator instance.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new EventNameValidator();
        }
    }
}
