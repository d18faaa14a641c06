// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
using System;
using System.Collections;

namespace VALRELIO.Runtime.Validation.Validators
{
    /// <summary>
    /// Fails on null, on an empty string and on an empty collection. The message takes {3} the member's caption.
    /// </summary>
    public class NotNullOrEmptyValidator : Validator
    {
        public NotNullOrEmptyValidator()
            : base(null, null)
        {
        }

        protected override string DefaultMessageTemplate
        {
            get { return "【{3}】不能为空"; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string text = objectToValidate as string;
            ICollection collection = objectToValidate as ICollection;
            if (objectToValidate == null || (text != null && text.Length == 0) || (collection != null && collection.Count == 0))
            {
                this.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, validationUri.Caption), currentTarget, validationUri);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class NotNullOrEmptyValidatorAttribute : ValueValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new NotNullOrEmptyValidator();
        }
    }
}
