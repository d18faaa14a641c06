/*
 * Reports an error when a visible entity level that sits inside a dimension has a blank source
 * value. DoValidate takes the property value as objectToValidate and the owning level as
 * currentTarget. It finds the enclosing dimension through MetadataUtils.GetParent and logs one
 * result whose message carries the dimension and level names. The attribute class below creates
 * this validator for each property it decorates.
 */
using System;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BI;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BI
{
    /// <summary>
    /// 实体层次引用的数据表是否存在。
    /// 1.此粒度是可见的才需要验证
    /// </summary>
    public class EntityLevelSourceValueValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// The severity that Level reports. It is private and only assigned here, so every result
        /// from this validator is an error.
        /// </summary>
        private ResultType _ValidateLevel = ResultType.Error;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string dbTable = objectToValidate as string;
            IEntityLevelInfo level = currentTarget as IEntityLevelInfo;
            IDimInfo dim = MetadataUtils.GetParent<IDimInfo>(level);
            // A target that is not an entity level, or a level with no enclosing dimension, is
            // skipped without a result.
            if (level == null || dim == null) return;
            // Hidden levels are never checked, whatever their value.
            if(!level.Visible ) return; //not need check
            // Null, empty and whitespace-only values all count as missing. The message arguments
            // are the dimension name, then the level name.
            if (string.IsNullOrWhiteSpace(dbTable))
            {
                this.LogValidationResult(validationResults,
                    GetMessage(objectToValidate, validationUri, dim.Name, level.Name),
                    currentTarget, validationUri);
                return;
            }

        }

        protected override string DefaultMessageTemplate {get { return ValidatorsResources.EntityLevelSourceValueValidatorDefaultMessageTemplate; }}

        public override ResultType Level { get { return this._ValidateLevel; } }

    }
    /// <summary>
    /// EntityLevelSourceValueValidator的校验属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class EntityLevelSourceValueValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new EntityLevelSourceValueValidator();
        }
    }
}
