/*
 * Reports an error for an indicator group in which no dimension reference has a mapping property.
 * The validated value is the group's list of IDimRefInfo. If any entry has a non-blank
 * MappingPropertyName, the check passes. Otherwise the group and its theme are found by walking
 * parents from the list, and a message naming both is logged.
 */
using System;
using System.Linq;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BI;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BI
{
    /// <summary>
    /// 指标组引用的维度(Dims :IDimRefInfo)的值。
    /// 至少应有一个被引用。
    /// </summary>
    public class GroupRefDimsValidator : AbstractMetadataValidator
    {
        private ResultType _ValidateLevel =ResultType.Error;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
           MetadataList<IDimRefInfo> refdims = objectToValidate as MetadataList<IDimRefInfo>;
            // A value that is not a MetadataList<IDimRefInfo> is skipped. An empty list falls
            // through to the error.
            if (refdims == null) return;
            if(refdims.Count >0 ) //filter  not reffered dim
            {
                // The total count exceeds the number of blank-mapped entries exactly when at least
                // one entry is mapped. Example: 3 refs with 2 blank gives 3 > 2, so no error. 3
                // refs all blank gives 3 > 3, which is false, so the error is logged.
                if (refdims.Count > refdims.Count(d => string.IsNullOrWhiteSpace(d.MappingPropertyName)))
                    return; //this dim resource supported by entity
            }
            // Parents are looked up only on the error path. The group is found from the list, and
            // the theme from the group.
            IGroupInfo group = MetadataUtils.GetParent<IGroupInfo>(refdims);
            IThemeInfo theme = MetadataUtils.GetParent<IThemeInfo>(group);
            // The full text is built here and passed to GetMessage as a single argument after the
            // value and URI.
            string errmessage = string.Format("BI主题{0}的指标组{1}的没有设置维度引用。" , theme.Name, group.Name);
            this.LogValidationResult(validationResults,
              GetMessage(objectToValidate, validationUri, errmessage), currentTarget, validationUri);
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.GroupRefDimsValidatorDefaultMessageTemplate;
            }
        }

        public override ResultType Level{get { return this._ValidateLevel; }}

    }
    /// <summary>
    ///  GroupRefDimsValidator的校验属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class GroupRefDimsValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new GroupRefDimsValidator();
        }
    }
}
