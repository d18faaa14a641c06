/*
 * Checks that a business form has exactly one default activity. It reads the form from
 * currentTarget and skips Custom and Dict forms. For any other form it logs a single result with
 * the template message when the number of activities flagged as default is anything other than
 * one.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.BizForm;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using System.Linq;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizComponent
{
    internal class DefaultActivityUniqueValueValidator : AbstractMetadataValidator
    {
        #region Protected Methods

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.DefaultActivityUniqueValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(
            object objectToValidate, 
            object currentTarget,
            ValidationURI validationUri, 
            ValidationResults validationResults)
        {
            var bizForm = currentTarget as IBizFormInfo;
            if(bizForm == null)
            {
                return;
            }
            if(bizForm.BizFormType == BizFormType.Custom || bizForm.BizFormType == BizFormType.Dict)
            {
                return;
            }
            // Counting instead of testing for any match lets both failure cases be caught. Zero
            // defaults and, say, two defaults each give one result, not one result per extra
            // default.
            var defaultActivities = bizForm.Activities.Where(c => c.IsDefaultActivity).ToArray();
            if(defaultActivities.Length != 1)
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
            }
        }

        #endregion Protected Methods
    }
}
