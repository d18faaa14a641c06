/*
 * Checks the pages of a business form for lookup fields whose reference page is unset or cannot be
 * found. DoValidate walks every page and its views. Entity views go straight to
 * ValidateBizEntityView. For tab views, each tab's referenced view is looked up on the target
 * page, and entity-typed ones are wrapped in a BizEntityViewInfo before the same check.
 * ValidateBizEntityView reads each lookup field's "RefPage" property and asks the engine for the
 * named page. The _ValidateLevel field is shared state: it is set to Warning or Error just before
 * each result is logged, and Level reports its latest value.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm.BizPage
{
    using System;

    using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
    using VALRELIO.Runtime.Metadata.Model;
    using VALRELIO.Runtime.Validation;
    using VALRELIO.Runtime.Metadata.Model.BizForm;
    using VALRELIO.Runtime.Metadata.Model.UI;

    /// <summary>
    /// 业务界面中的元素验证
    /// </summary>
    internal class BizPageViewInfoValueValidator : AbstractMetadataValidator
    {

        /// <summary>
        /// Starts at Error and is rewritten per finding. After a run, Level holds the severity of
        /// the last result logged, e.g. Warning if the last flagged lookup field had no RefPage.
        /// </summary>
        private ResultType _ValidateLevel = ResultType.Error;
        #region Protected Methods

        protected override void DoValidate(
            object objectToValidate, 
            object currentTarget, 
            ValidationURI validationUri, 
            ValidationResults validationResults)
        {
            // The validated value must be the page list and the current target must be its owning
            // form; if either cast fails, or there are no pages, nothing is logged.
            BizFormInfo bizForm = currentTarget as BizFormInfo;
            NoKeyNotifierList<IBizPageInfo> pages = objectToValidate as NoKeyNotifierList<IBizPageInfo>;

            if (bizForm == null || pages == null || pages.Count == 0)
            {
                return;
            }

            foreach (IBizPageInfo page in pages)
            {
                var views = page.Views;
                if (views == null || views.Count == 0)
                {
                    continue;
                }

                // Views that are neither entity views nor tab views are passed over.
                foreach (BizPageViewInfo view in views)
                {
                    if (view is IBizEntityViewInfo)
                    {
                        ValidateBizEntityView(objectToValidate, currentTarget, validationUri, validationResults, bizForm, page, view as IBizEntityViewInfo);
                    }
                    else if (view is IBizTabViewInfo)
                    {
                        var tabs = view as IBizTabViewInfo;
                        foreach (var tab in tabs.Tabs)
                        {
                            if (!string.IsNullOrWhiteSpace(tab.RefView))
                            {
                                // The tab names a view by key in the views of the page behind this
                                // view's BizPage.TargetPage, not necessarily the page being
                                // walked.
                                var refview = view.BizPage.TargetPage.Views[tab.RefView];
                                if (refview.Type == VALRELIO.Runtime.Metadata.Model.UI.ComponentType.EntityView)
                                {
                                    // The wrapper binds the referenced entity view to the tab's
                                    // BizPage so it gets the ordinary entity-view check, with
                                    // messages naming the page being walked.
                                    IBizEntityViewInfo tmpview = new BizEntityViewInfo(view.BizPage, refview);
                                    ValidateBizEntityView(objectToValidate, currentTarget, validationUri, validationResults, bizForm, page, tmpview);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ValidateBizEntityView(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults, BizFormInfo bizForm, IBizPageInfo page, IBizEntityViewInfo bizEntityView)
        { 
            var categories = bizEntityView.Categories;
            if (categories == null || categories.Count == 0)
            {
                return;
            }
            foreach (IBizEntityCategoryInfo category in categories)
            {
              
                if (category.Fields != null && category.Fields.Count > 0)
                {
                    foreach (IFormFieldInfo field in category.Fields)
                    {
                        // Only lookup fields are checked. A lookup field that is not an
                        // IBaseComponent is skipped, since its properties cannot be read.
                        if (field.Type == ComponentType.LookupField)
                        {
                            var lookupField = field as IBaseComponent;
                            if (lookupField != null)
                            {
                                // A missing key, a null value or a value whose text is empty all
                                // count as unset, giving a warning that names the page alias and
                                // field.
                                if (!lookupField.Properties.ContainsKey("RefPage") || lookupField.Properties["RefPage"].Value == null || lookupField.Properties["RefPage"].Value.ToString().Length == 0)
                                {
                                    _ValidateLevel = ResultType.Warning;
                                    var message = string.Format("业务界面【{0}】的LookupField类型的字段【{1}】没有设置参照页面。", page.Alias.ToString(), field.Name);
                                    base.LogValidationResult(
                                        validationResults,
                                        GetMessage(objectToValidate, validationUri, message),
                                        currentTarget,
                                        validationUri);
                                }
                                else
                                {
                                    string page_fullname = lookupField.Properties["RefPage"].Value.ToString();
                                    // The RefPage text is used as a full page name. A value that
                                    // is set but not found by the engine is an error, while an
                                    // unset value is only a warning.
                                    IPageInfo refpage = this.Engine.TryGetObject<IPageInfo>(page_fullname);
                                    if (refpage == null)
                                    {
                                        _ValidateLevel = ResultType.Error;
                                        var message = string.Format("业务界面【{0}】的字段【{1}】的参照页面【{2}】不存在。", page.Alias.ToString(), field.Name, page_fullname);
                                        base.LogValidationResult(
                                             validationResults,
                                             GetMessage(objectToValidate, validationUri, message),
                                             currentTarget,
                                             validationUri);
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.BizPageViewInfoValueValidatorDefaultMessageTemplate;

            }
        }

        /// <summary>
        /// Defaults to Error until a finding changes _ValidateLevel.
        /// </summary>
        public override ResultType Level
        {
            get { 
                return _ValidateLevel;
            }
        }
        #endregion
    }
}
