/*
 * Requires a Bill business form to have at least one page. DoValidate reads the form from
 * currentTarget, and only Bill forms go on to ValidateBill. Dict, Custom and any other form type
 * pass without checks.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
    using VALRELIO.Runtime.Metadata.Model;
    using VALRELIO.Runtime.Validation;
    using VALRELIO.Runtime.Metadata.Model.BizForm;

    /// <summary>
    /// 业务表单的页面验证器
    /// </summary>
    internal class BizFormPagesValueValidator : AbstractMetadataValidator
    {
        #region Protected Methods

        protected override void DoValidate(
            object objectToValidate, 
            object currentTarget, 
            ValidationURI validationUri, 
            ValidationResults validationResults)
        {
            BizFormInfo bizForm = currentTarget as BizFormInfo;

            if (bizForm == null )
            {
                return;
            }

            switch (bizForm.BizFormType)
            {
                case BizFormType.Bill:
                    ValidateBill(objectToValidate, currentTarget, validationUri, validationResults, bizForm);
                    break;
                case BizFormType.Dict:
                    break;
                case BizFormType.Custom:
                    break;
            }
        }

        private void ValidateBill(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults, BizFormInfo bizForm)
        {
            // A value that is not a NoKeyNotifierList of pages casts to null and is reported the
            // same way as an empty list.
            NoKeyNotifierList<IBizPageBaseInfo> pages = objectToValidate as NoKeyNotifierList<IBizPageBaseInfo>;

            if (pages == null || pages.Count == 0)
            {
                    // The form name is passed to GetMessage as an extra argument for the message
                    // template, so the result names the form that has no pages.
                    LogValidationResult(
                        validationResults,
                        GetMessage(objectToValidate, validationUri, bizForm.Name),
                        currentTarget,
                        validationUri);
            }
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.BizFormPagesValueValidatorDefaultMessageTemplate;

            }
        }


        #endregion
    }
}
