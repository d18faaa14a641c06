/*
 * Requires a primary key name to begin with PK_, ignoring case, and reports each violation at
 * Error level. The attribute lets a property declare this check.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;


namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class PrimaryKeyNameStartsWithValidator : AbstractMetadataValidator
    {
        private const string _primaryKeyPrefix = "PK_";

        protected override string DefaultMessageTemplate
        {
            get
            {
                return Validation.ValidatorUtils.ValidatorsResources.PrimaryKeyNameStartsWithValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string validateObject = objectToValidate as string;

            // For example, pk_Orders and PK_Orders pass, while Orders_PK fails. A null or
            // non-string value is skipped.
            if (validateObject != null && !validateObject.StartsWith(_primaryKeyPrefix,StringComparison.OrdinalIgnoreCase))
            {
                // The name and the prefix are passed as extra message arguments after the value.
                base.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, validateObject,_primaryKeyPrefix), currentTarget, validationUri);
            }
        }

        /// <summary>
        /// This getter returns Error on every call, so every result this validator logs is an
        /// error.
        /// </summary>
        public override ResultType Level
        {
            get
            {
                return ResultType.Error;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PrimaryKeyNameStartsWithValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new PrimaryKeyNameStartsWithValidator();
        }
    }
}
