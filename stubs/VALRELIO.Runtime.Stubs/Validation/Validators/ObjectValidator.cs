// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
using System;

namespace VALRELIO.Runtime.Validation.Validators
{
    /// <summary>
    /// Validates a nested object with the validator of its runtime type.
    /// </summary>
    public class ObjectValidator : Validator
    {
        public ObjectValidator()
            : base(null, null)
        {
        }

        protected override string DefaultMessageTemplate
        {
            get { return null; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null)
            {
                ValidationFactory.CreateValidator(objectToValidate.GetType()).Validate(objectToValidate, validationResults);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class ObjectValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new ObjectValidator();
        }
    }
}
