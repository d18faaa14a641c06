/*
 * Reports a link-property column name longer than 30 characters and attaches that check to
 * properties through an attribute.
 */
using System;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 关联属性映射的字段名长度不能超过数据库允许的长度
    /// </summary>
    public class LinkPropertyColumnNameLengthValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// The check counts characters: a 30-character name passes and a 31-character name fails.
        /// </summary>
        private const int ColumnNameLength = 30;

        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PersistentPropertyLengthValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string columnName = objectToValidate as string;
            // Null, non-string and empty values pass.
            if (columnName != null && columnName.Length > ColumnNameLength)
            {
                // The message receives the column name and the limit as the text "30", and it uses
                // the persistent-property length template.
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, columnName, ColumnNameLength.ToString()), currentTarget, validationUri);
            }
        }
    }

    /// <summary>
    /// 其实现类为<see cref="LinkPropertyColumnNameLengthValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class LinkPropertyColumnNameLengthValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Returns a new validator per call.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LinkPropertyColumnNameLengthValidator();
        }
    }
}
