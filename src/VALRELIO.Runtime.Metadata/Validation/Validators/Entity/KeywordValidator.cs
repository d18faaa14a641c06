/*
 * Base class for validators that reject a string found in a keyword set; each subclass supplies
 * the words and a message template.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 关键字校验器的公共基类：被校验的标识字符串不能是给定的关键字（不区分大小写），空值不校验
    /// </summary>
    public abstract class KeywordValidator : AbstractMetadataValidator
    {
        private readonly HashSet<string> keywords;

        protected KeywordValidator(IEnumerable<string> keywords)
        {
            // OrdinalIgnoreCase makes lookups case-insensitive and merges words that differ only
            // in case.
            this.keywords = new HashSet<string>(keywords, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 是否为关键字
        /// </summary>
        protected bool IsKey(string testStr)
        {
            // Null and empty strings are never keywords, so they pass.
            return !string.IsNullOrEmpty(testStr) && this.keywords.Contains(testStr);
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // Values that are not strings become null and therefore pass.
            string str = objectToValidate as string;
            if (IsKey(str))
            {
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, str), currentTarget, validationUri);
            }
        }
    }
}
