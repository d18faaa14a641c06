/*
 * Enforces maximum identifier lengths for query properties and persistent entity properties, with
 * tighter limits for multilingual and data-dictionary properties. DoValidate picks a limit from
 * the target's type and flags. Before logging, it stores the matching resource template in a field
 * that DefaultMessageTemplate returns. Only the first limit exceeded is reported. Null values and
 * targets of other types produce nothing. The attribute class creates the validator.
 */
using System;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Common
{
    /// <summary>
    /// 校验属性长度
    /// </summary>
    public class DataBaseWordLengthValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// Query property limits: 22 characters when multilingual, 28 otherwise.
        /// </summary>
        private const int Q_MultilingualLength = 22;
        private const int Q_PropertyLength = 28;

        /// <summary>
        /// Persistent property limits: 24 when multilingual, 28 for data-dictionary types, 30 for
        /// everything else.
        /// </summary>
        private const int P_MultilingualLength = 24;
        private const int P_PropertyLength = 30;
        private const int P_DataDictLength = 28;

        /// <summary>
        /// Holds the template chosen by the branch that is about to log. It starts null and is
        /// assigned only right before a LogValidationResult call. It keeps its last value between
        /// calls.
        /// </summary>
        private string DataBaseWordLengthValidatorDefaultMessageTemplate;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            //空值由非空校验报告
            if (objectToValidate == null)
                return;
            //query
            if (currentTarget is IQueryPropertyInfo )
            {
                var queryProperty = currentTarget as IQueryPropertyInfo;
                bool isMultilingual = false;
                //映射的实体别名或属性无效时由映射的校验器报告
                try { isMultilingual = queryProperty.IsMultilingual; } catch { }
                // Example: a multilingual name of 25 characters exceeds 22 and is reported with
                // limit 22. The same name on a non-multilingual property passes, since 25 is not
                // more than 28.
                if (isMultilingual && ((string) objectToValidate).Length > Q_MultilingualLength)
                {
                    DataBaseWordLengthValidatorDefaultMessageTemplate =
                        ValidatorsResources.MultilingualLengthValidatorDefaultMessageTemplate;
                    LogValidationResult(validationResults,
                        GetMessage(objectToValidate, validationUri, (string) objectToValidate,
                            Q_MultilingualLength.ToString()), currentTarget, validationUri);
                    return;
                }

                // Reached when the property is not multilingual or fits 22. Example: a
                // 30-character name exceeds 28 and is reported.
                if (((string) objectToValidate).Length > Q_PropertyLength)
                {
                    DataBaseWordLengthValidatorDefaultMessageTemplate = ValidatorsResources.QueryPropertyLengthValidatorDefaultMessageTemplate;
                    LogValidationResult(validationResults,
                        GetMessage(objectToValidate, validationUri, (string)objectToValidate,
                        Q_PropertyLength.ToString()), currentTarget, validationUri);
                    return;             
                }
            }
            //entity
            else if (currentTarget is IPersistentPropertyInfo)
            {
                var persistentProperty = currentTarget as IPersistentPropertyInfo;
                // The multilingual check comes first, so a multilingual data-dictionary property
                // is held to 24 rather than 28.
                if (persistentProperty.IsMultilingual && ((string) objectToValidate).Length > P_MultilingualLength)
                {
                    DataBaseWordLengthValidatorDefaultMessageTemplate =
                        ValidatorsResources.MultilingualLengthValidatorDefaultMessageTemplate;
                    LogValidationResult(validationResults,
                        GetMessage(objectToValidate, validationUri, (string)objectToValidate,
                            P_MultilingualLength.ToString()), currentTarget, validationUri);
                    return;
                }

                // Example: a data-dictionary name of 29 characters exceeds 28 and is reported. One
                // of 27 passes here and also passes the 30 limit below.
                if (persistentProperty.DataType.BasicType == BasicDataType.DataDict && ((string)objectToValidate).Length > P_DataDictLength)
                {
                    DataBaseWordLengthValidatorDefaultMessageTemplate =
                        ValidatorsResources.DataDictPropertyLengthValidatorDefaultMessageTemplate;
                    LogValidationResult(validationResults,
                        GetMessage(objectToValidate, validationUri, (string)objectToValidate,
                            P_DataDictLength.ToString()), currentTarget, validationUri);
                    return;
                }
                // string.Format of a string yields the same text, so this compares the value's own
                // length against 30. This is the last branch, so it needs no return.
                if (string.Format("{0}",objectToValidate).Length > P_PropertyLength)
                {
                    DataBaseWordLengthValidatorDefaultMessageTemplate = ValidatorsResources.PersistentPropertyLengthValidatorDefaultMessageTemplate;
                    LogValidationResult(validationResults,
                        GetMessage(objectToValidate, validationUri, (string)objectToValidate,
                        P_PropertyLength.ToString()), currentTarget, validationUri); 
                }
             }            
        }

        /// <summary>
        /// Returns the field set by the branch that fired, and null until a branch has set it.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return DataBaseWordLengthValidatorDefaultMessageTemplate;
            }
        }

        public override ResultType Level
        {
            // Every result from this validator is an error.
            get { return ResultType.Error; }
        }

    }
    /// <summary>
    /// DataBaseWordLengthValidator的校验属性
    /// </summary>
    public class DataBaseWordLengthValidatorAttribute : ValueValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DataBaseWordLengthValidator();
        }
    }
}
