/*
 * Checks the bindings of a business form's authorization items. DoValidate takes the item list
 * from objectToValidate and finds the BizFormInfo that owns it. For every binding of every item it
 * checks three things: that a target object name is set, that the name resolves through Engine or
 * to a page of that form, and that the member required by the binding type is filled. Each failed
 * check logs its own result, so one binding can produce two.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    using System;
    using System.Linq;

    using VALRELIO.Runtime.Validation;
    using VALRELIO.Runtime.Metadata.Model.BizForm;
    using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
    using VALRELIO.Runtime.Metadata.Model.BizComponent;
    using VALRELIO.Runtime.Metadata.Model;
    using VALRELIO.Runtime.Metadata.Utils;

    /// <summary>
    /// 权限相关的元数据对象引用验证器
    /// </summary>
    internal class AuthItemsValueValidator : AbstractMetadataValidator
    {
        #region Protected Methods

        protected override void DoValidate(
            object objectToValidate, 
            object currentTarget, 
            ValidationURI validationUri, 
            ValidationResults validationResults)
        {
            MetadataList<IBizAuthItemInfo> authItems = objectToValidate as MetadataList<IBizAuthItemInfo>;

            // A missing or empty list is not validated at all.
            if (authItems == null || authItems.Count == 0)
            {
                return;
            }

            // The form is needed for the page fallback below. Without it no binding name could be
            // resolved against form pages, so validation stops.
            BizFormInfo bizFormInfo = MetadataUtils.GetParent<BizFormInfo>(authItems);
            if (bizFormInfo == null)
            {
                return;
            }

            foreach (IBizAuthItemInfo authItem in authItems)
            {
                foreach (IAuthBindingInfo bindInfo in authItem.Bindings)
                {
                    // An empty object name logs once and skips both the existence check and the
                    // binding-type check for this binding.
                    if (String.IsNullOrEmpty(bindInfo.MetadataObjectName))
                    {
                        base.LogValidationResult(
                            validationResults,
                            String.Format("权限项[{0}]没有绑定对象", authItem.Name),
                            currentTarget,
                            validationUri);
                    }
                    else
                    {
                        if (!Engine.HasObject(bindInfo.MetadataObjectName))
                        {
                            // A name that Engine does not know may still be a page of this form,
                            // matched on FullName. Only a name found in neither place is reported.
                            if (bizFormInfo.Pages.Count(p => p.FullName == bindInfo.MetadataObjectName) == 0)
                            {
                                base.LogValidationResult(
                                    validationResults,
                                    String.Format("权限项[{0}]绑定对象[{1}]不存在", authItem.Name, bindInfo.MetadataObjectName),
                                    currentTarget,
                                    validationUri);
                            }
                        }

                        // This switch runs even after a missing-object result. A binding whose
                        // object does not exist and whose page state is empty therefore yields two
                        // results. Any other binding type gets no further check.
                        switch (bindInfo.BindingType)
                        {
                            case AuthBindingType.PageState:
                                // An empty PageState reuses the "no bound object" message, and so
                                // do the PageAction and ServiceOperation cases below.
                                if (string.IsNullOrEmpty(bindInfo.PageState))
                                {
                                    base.LogValidationResult(
                                        validationResults,
                                        String.Format("权限项[{0}]没有绑定对象", authItem.Name),
                                        currentTarget,
                                        validationUri);
                                }
                                break;
                            case AuthBindingType.PageAction:
                                if (string.IsNullOrEmpty(bindInfo.PageAction))
                                {
                                    base.LogValidationResult(
                                        validationResults,
                                        String.Format("权限项[{0}]没有绑定对象", authItem.Name),
                                        currentTarget,
                                        validationUri);
                                }
                                break;
                            case AuthBindingType.ServiceOperation:
                                if (string.IsNullOrEmpty(bindInfo.ServiceOperation))
                                {
                                    base.LogValidationResult(
                                        validationResults,
                                        String.Format("权限项[{0}]没有绑定对象", authItem.Name),
                                        currentTarget,
                                        validationUri);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DoValidate builds its messages directly with String.Format rather than from this
        /// template.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.RefMetadataObjectsValueValidatorDefaultMessageTemplate;

            }
        }

        /// <summary>
        /// Reports Error as this validator's severity level.
        /// </summary>
        public override ResultType Level
        {
            get { return ResultType.Error; }
        }

        #endregion
    }
}
