/*
 * Warns when an index name does not start with "I_", ignoring case. "i_Name" passes, while
 * "IX_Name" warns because its second character is not an underscore.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class IndexNameStartsWithValidator : AbstractMetadataValidator
    {
        private const string _indexPrefix = "I_";

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.IndexNameStartsWithValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string message = objectToValidate as string;
            // A null or non-string value is skipped. The name and the prefix are passed to the
            // message as its format arguments.
            if (message != null && !message.StartsWith(_indexPrefix, StringComparison.OrdinalIgnoreCase))
            {
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message, _indexPrefix), currentTarget, validationUri);
            }
        }

        /// <summary>
        /// Results from this validator carry the Warning level.
        /// </summary>
        public override ResultType Level
        {
            get
            {
                return ResultType.Warning;
            }
        }
    }
}
