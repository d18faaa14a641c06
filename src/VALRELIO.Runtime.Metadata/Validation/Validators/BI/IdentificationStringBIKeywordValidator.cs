/*
 * Reports an error when an identifier string equals one of the BI's built-in table or column
 * names, ignoring case. DoValidate skips empty strings. When the target is a level, it also skips
 * levels of a DataFirst dimension. Every other string goes to IsKey, which checks three fixed name
 * lists, and a match logs one result carrying the string.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BI;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BI
{
    /// <summary>
    /// 校验标识字符串是否与BI内置表名或列名同名的值。
    /// DataFirst维度不校验。
    /// </summary>
    public class IdentificationStringBIKeywordValidator : AbstractMetadataValidator
    {
        private  ResultType _ValidateLevel = ResultType.Error;

        /// <summary>
        /// The whole string must match, so "d_date_day" matches but "D_Date_Days" does not.
        /// </summary>
        private readonly string[] biInnerDateDimTableNames = new string[] { "D_Date_Day", "D_Date_Month", "D_Date_Quarter", "D_Date_Week", "D_Date_Year" };
        private readonly string[] biInnerTableNames = new string[] { "D_LANG_LIST", "D_LANG_RESSTRING" };

        /// <summary>
        /// Reserved column names, checked the same whole-string, case-insensitive way as the table
        /// names.
        /// </summary>
        private readonly string[] biInnerColumnNames = new string[] { "SYS_LOAD_TIME", "SYS_TIMESTAMP", "SYS_KEY", "SYS_DISPLAY", "SYS_PERENTKEY" };
       
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri,
            ValidationResults validationResults)
        {
            var str = objectToValidate as string;
            // Null and "" are skipped. A whitespace-only string is still checked and matches none
            // of the names.
            if (string.IsNullOrEmpty(str)) return;
            var level = currentTarget as ILevelInfo;
            // Targets that are not levels, and levels with no enclosing dimension, are always
            // checked.
            if (level != null)
            {
                var dim = MetadataUtils.GetParent<IDimInfo>(level);
                if (dim != null && dim.DimType == DimType.DataFirst) return;
            }

            if (IsKey(str))
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, str), currentTarget, validationUri);
                return;
            }
        }

        /// <summary>
        /// Searches the date tables, then the other tables, then the columns, and stops at the
        /// first hit. Returns false only when no list contains the string. OrdinalIgnoreCase
        /// compares character codes without culture rules.
        /// </summary>
        private bool IsKey(string testStr)
        {
            var isKey = biInnerDateDimTableNames.Any(key => key.Equals(testStr,StringComparison.OrdinalIgnoreCase ));
            if (!isKey)
                isKey = biInnerTableNames.Any(key => key.Equals(testStr, StringComparison.OrdinalIgnoreCase));
            if (!isKey)
                isKey = biInnerColumnNames.Any(key => key.Equals(testStr, StringComparison.OrdinalIgnoreCase));
            return isKey;
        }

        protected override string DefaultMessageTemplate{
            get{return ValidatorsResources.IdentificationStringBIKeywordValidatorDefaultMessageTemplate;}
        }

        public override ResultType Level{get { return this._ValidateLevel; }}
    }

    /// <summary>
    /// IdentificationStringBIKeywordValidator的校验属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class IdentificationStringBIKeywordValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new IdentificationStringBIKeywordValidator();
        }
    }
}
