/*
 * Checks that a name does not exceed a configured length. A plain string is checked as a whole,
 * and a MultilingualField is checked one entry at a time. Failures are logged directly into the
 * results with a literal message that contains the limit, so this path does not use GetMessage.
 */
using System;
using System.Collections.Generic;

using System.Globalization;

using VALRELIO.Runtime.Validation;


namespace VALRELIO.Runtime.Metadata.Validation.Validators
{
    public class MetadataNameValueValidator : AbstractMetadataValidator
    {
        private Int32 _length;

        public MetadataNameValueValidator(Int32 length)
        {
            _length = length;
        }
        protected override string DefaultMessageTemplate
        {
            get
            {
                return Validation.ValidatorUtils.ValidatorsResources.MetadataRootObjectNameValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null && objectToValidate is string)
            {
                string name = objectToValidate.ToString();

                // For example, with a limit of 30, a 31-character name logs one result and a
                // 30-character name passes.
                if (name.Length > _length)
                {
                    base.LogValidationResult(validationResults, string.Format("名称长度不能超过{0}", _length), currentTarget, validationUri);
                }
            }
            else if (objectToValidate is Metadata.Model.MultilingualField)
            {
                Metadata.Model.MultilingualField multilingualField = objectToValidate as Metadata.Model.MultilingualField;

                // Each culture's text is checked separately, so several over-long entries log
                // several results. Null or empty entries are skipped.
                foreach(KeyValuePair<CultureInfo,string> item in multilingualField)
                {
                  if (!string.IsNullOrEmpty(item.Value) && item.Value.Length > _length)
                  {
                      base.LogValidationResult(validationResults, string.Format("别名长度不能超过{0}", _length), currentTarget, validationUri);
                  }
                }
            }
        }

        protected override string GetMessage(object objectToValidate, ValidationURI validationUri, params string[] args)
        {
            return string.Empty;
        }
    }
}
