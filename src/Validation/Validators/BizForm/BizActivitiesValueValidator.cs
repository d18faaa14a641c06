/*
 * Checks that each activity of a business form is bound to an existing object. Activities come
 * from objectToValidate, and the owning BizFormInfo is located so that names Engine does not know
 * can still match one of the form's pages by FullName. An activity with no object name, or with a
 * name found neither by Engine nor among the pages, logs one result carrying the activity name.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    using System;
    using System.Linq;

    using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
    using VALRELIO.Runtime.Metadata.Model;
    using VALRELIO.Runtime.Validation;
    using VALRELIO.Runtime.Metadata.Model.BizForm;
    using VALRELIO.Runtime.Metadata.Model.BizComponent;
    using VALRELIO.Runtime.Metadata.Utils;

    internal class BizActivitiesValueValidator : AbstractMetadataValidator
    {
        #region Protected Methods

        protected override void DoValidate(
            object objectToValidate, 
            object currentTarget, 
            ValidationURI validationUri, 
            ValidationResults validationResults)
        {
            MetadataList<IBizActivityInfo> activities = objectToValidate as MetadataList<IBizActivityInfo>;

            // Nothing is checked for a missing or empty list, or for a list that has no
            // BizFormInfo parent.
            if (activities == null || activities.Count == 0)
            {
                return;
            }

            BizFormInfo bizFormInfo = MetadataUtils.GetParent<BizFormInfo>(activities);
            if (bizFormInfo == null)
            {
                return;
            }

            foreach (IBizActivityInfo activity in activities)
            {
                if (String.IsNullOrEmpty(activity.MetadataObjectName))
                {
                    base.LogValidationResult(
                        validationResults,
                        string.Format("业务活动[{0}]没有绑定对象", activity.Name),
                        currentTarget,
                        validationUri);
                }
                else
                {
                    if (!Engine.HasObject(activity.MetadataObjectName))
                    {
                        // For example, a name absent from Engine but equal to a page's FullName
                        // passes. A name absent from both is reported with the activity name and
                        // the object name.
                        if (bizFormInfo.Pages.Count(p => p.FullName == activity.MetadataObjectName) == 0)
                        {
                            base.LogValidationResult(
                                validationResults,
                                string.Format("业务活动[{0}]绑定对象[{1}]不存在", activity.Name, activity.MetadataObjectName),
                                currentTarget,
                                validationUri);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Messages are built with string.Format in DoValidate rather than from this template.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.RefMetadataObjectsValueValidatorDefaultMessageTemplate;

            }
        }

        public override ResultType Level
        {
            get { return ResultType.Error; }
        }

        #endregion
    }
}
