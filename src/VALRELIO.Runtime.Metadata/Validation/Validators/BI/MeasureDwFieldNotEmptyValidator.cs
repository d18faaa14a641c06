/*
 * Requires a non-blank warehouse field on real measures of groups backed by a persistent entity.
 * Measures of any other MeasureType are skipped. For the rest, the group and theme are found by
 * walking parents from the measure. If the group's Entity is an IPersistentEntityInfo and the
 * value is blank, a message naming the theme, group and measure is logged.
 */
using System;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BI;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BI
{
    /// <summary>
    /// 校验实指标中，被校验的值。
    /// 如果这个指标的属性Spec的值等于PersistentSpec时，这个值不能为空。
    /// </summary>
    public class MeasureDwFieldNotEmptyValidator : AbstractMetadataValidator
    {
        private ResultType _ValidateLevel = ResultType.Error;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string measureDwField = objectToValidate as string;
            IMeasureInfo measure = currentTarget as IMeasureInfo;
            // Only MeasureType.Measure is checked here. The other types are the subject of
            // OffdesignMeasureNotEmptyValidator.
            if(measure.MeasureType != MeasureType.Measure)return;

            IGroupInfo group = MetadataUtils.GetParent<IGroupInfo>(measure);
            IThemeInfo theme = MetadataUtils.GetParent<IThemeInfo>(measure);
             // Groups whose entity is not persistent accept a blank field.
             if( group.Entity is IPersistentEntityInfo) //此时MeasureSource的唯一属性DwField值不能为null
             {
                 if (string.IsNullOrWhiteSpace(measureDwField))
                 {
                     // The text is built here and passed to GetMessage as its single argument.
                     string errmessage = string.Format("BI主题{0}的指标组{1}的指标{2}中，被校验的值不能为空。", theme.Name, group.Name,
                         measure.Name);
                     this.LogValidationResult(validationResults,
                         GetMessage(objectToValidate, validationUri, errmessage), currentTarget, validationUri);
                 }
             }
                        
        }

        /// <summary>
        /// Returns the same resource template as OffdesignMeasureNotEmptyValidator. The wording is
        /// distinguished only by the built text.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.OffdesignMeasureNotEmptyValidatorDefaultMessageTemplate;
            }
        }

        public override ResultType Level{get { return this._ValidateLevel; }}

    }
    /// <summary>
    ///  MeasureDwFieldNotEmptyValidator的校验属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class MeasureDwFieldNotEmptyValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new MeasureDwFieldNotEmptyValidator();
        }
    }
}
