/*
 * Logs a result when a string value contains any lowercase letter from a to z. "ORDER_NO" passes,
 * while "Order" fails. Null, empty and non-string values are skipped.
 */
using System.Text.RegularExpressions;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class NameUpperValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.NameUpperValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (!string.IsNullOrEmpty((objectToValidate as string)))
            {
                // The pattern matches a single character anywhere in the string, so one lowercase
                // letter is enough. Letters outside the ASCII range a–z are not matched by this
                // range.
                string pat = "[a-z]";
                Regex r = new Regex(pat);
                if (r.IsMatch(objectToValidate as string))
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
        /// <summary>
        /// Results from this validator carry the Error level.
        /// </summary>
        public override ResultType Level
        {
            get
            {
                return ResultType.Error;
            }
        }
    }
}
