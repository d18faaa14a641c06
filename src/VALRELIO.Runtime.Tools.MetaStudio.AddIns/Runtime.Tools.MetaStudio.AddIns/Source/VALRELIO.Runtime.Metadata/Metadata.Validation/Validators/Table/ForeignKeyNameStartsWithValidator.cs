/*
 * Warns when a foreign key name does not start with "FK_", ignoring case. "fk_Order" passes, while
 * "Order_FK" warns.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ForeignKeyNameStartsWithValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// The prefix is passed to the message after the name, as the second format argument.
        /// </summary>
        private const string _foreignKeyPrefix = "FK_";

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.ForeignKeyNameStartsWithValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string message = objectToValidate as string;
            // A null or non-string value is skipped; OrdinalIgnoreCase compares characters without
            // regard to culture.
            if (message != null && !message.StartsWith(_foreignKeyPrefix, StringComparison.OrdinalIgnoreCase))
            {
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message, _foreignKeyPrefix), currentTarget, validationUri);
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
