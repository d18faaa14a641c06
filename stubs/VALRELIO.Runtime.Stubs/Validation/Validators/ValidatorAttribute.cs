// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
using System;

namespace VALRELIO.Runtime.Validation.Validators
{
    /// <summary>
    /// Puts a validator on a class or a property.
    /// </summary>
    public abstract class ValidatorAttribute : Attribute
    {
        /// <summary>
        /// Replaces the validator's default message template.
        /// </summary>
        public string MessageTemplate { get; set; }

        protected abstract Validator DoCreateValidator(Type targetType);

        public Validator CreateValidator(Type targetType)
        {
            Validator validator = this.DoCreateValidator(targetType);
            if (this.MessageTemplate != null)
            {
                validator.MessageTemplate = this.MessageTemplate;
            }
            return validator;
        }
    }
}
