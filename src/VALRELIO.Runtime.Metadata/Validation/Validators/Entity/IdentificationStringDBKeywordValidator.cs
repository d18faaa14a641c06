/*
 * Rejects identifier strings that are SQL reserved words by giving a fixed word list to the shared
 * keyword validator, and provides an attribute that attaches the check to a property.
 */
using System;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 标识字符串不能是数据库（SQL）保留字（作为表名、列名、别名等使用）
    /// </summary>
    public class IdentificationStringDBKeywordValidator : KeywordValidator
    {
        /// <summary>
        /// Upper case is enough because the base class compares ignoring case, so "select" or
        /// "Table" is rejected too; the list also holds dialect-specific words such as ROWNUM,
        /// SYSDATE and VARCHAR2.
        /// </summary>
        private static readonly string[] dbKeywords = new string[]
        {
            "ACCESS", "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "AUDIT", "BETWEEN", "BY", "CASE", "CHAR",
            "CHECK", "CLUSTER", "COLUMN", "COMMENT", "COMMIT", "CONSTRAINT", "CREATE", "CROSS", "CURRENT", "DATE",
            "DECIMAL", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP", "ELSE", "END", "EXCEPT", "EXISTS", "FILE",
            "FLOAT", "FOR", "FOREIGN", "FROM", "FULL", "GRANT", "GROUP", "HAVING", "IDENTIFIED", "IN", "INDEX",
            "INNER", "INSERT", "INTEGER", "INTERSECT", "INTO", "IS", "JOIN", "KEY", "LEFT", "LEVEL", "LIKE", "LOCK",
            "LONG", "MINUS", "MODE", "NOT", "NULL", "NUMBER", "OF", "ON", "OPTION", "OR", "ORDER", "OUTER",
            "PRIMARY", "PRIOR", "PUBLIC", "RAW", "REFERENCES", "RENAME", "RIGHT", "ROW", "ROWID", "ROWNUM", "ROWS",
            "SELECT", "SESSION", "SET", "SIZE", "SMALLINT", "START", "SYSDATE", "TABLE", "THEN", "TO", "TRIGGER",
            "UNION", "UNIQUE", "UPDATE", "USER", "VALUES", "VARCHAR", "VARCHAR2", "VIEW", "WHEN", "WHERE", "WITH"
        };

        /// <summary>
        /// Each instance builds its own case-insensitive set from this shared array.
        /// </summary>
        public IdentificationStringDBKeywordValidator()
            : base(dbKeywords)
        {
        }

        protected override string DefaultMessageTemplate
        {
            // The template receives the offending string as its argument, passed by
            // KeywordValidator.
            get { return ValidatorsResources.IdentificationStringIsDBKeywordValidatorDefaultMessageTemplate; }
        }
    }

    /// <summary>
    /// 其实现类为<see cref="IdentificationStringDBKeywordValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class IdentificationStringDBKeywordValidatorAttribute : ValueValidatorAttribute
    {
        /// <summary>
        /// Unlike the other attributes here, this one derives from ValueValidatorAttribute; it
        /// returns a new validator per call.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new IdentificationStringDBKeywordValidator();
        }
    }
}
