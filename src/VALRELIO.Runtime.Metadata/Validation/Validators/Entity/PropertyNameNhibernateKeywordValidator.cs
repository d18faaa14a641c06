/*
 * Rejects property names that are HQL keywords by giving the shared keyword validator a fixed word
 * list, matched ignoring case.
 */
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 属性名称校验器：属性名称不能是NHibernate（HQL）关键字
    /// </summary>
    public class PropertyNameNhibernateKeywordValidator : KeywordValidator
    {
        /// <summary>
        /// Lower case is enough because the base set ignores case, so a property named "Count" or
        /// "ORDER" is rejected.
        /// </summary>
        private static readonly string[] hqlKeywords = new string[]
        {
            "all", "and", "any", "as", "asc", "avg", "between", "by", "case", "class", "count", "delete", "desc",
            "distinct", "elements", "else", "empty", "end", "escape", "exists", "false", "fetch", "from", "full",
            "group", "having", "in", "indices", "inner", "insert", "into", "is", "join", "left", "like", "max",
            "member", "min", "new", "not", "null", "of", "on", "or", "order", "outer", "properties", "right",
            "select", "set", "some", "sum", "then", "true", "union", "update", "versioned", "when", "where", "with"
        };

        public PropertyNameNhibernateKeywordValidator()
            : base(hqlKeywords)
        {
        }

        /// <summary>
        /// Supplies the HQL-specific template; the offending name is its argument.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.IdentificationStringIsNhibernateKeywordValidatorDefaultMessageTemplate; }
        }
    }
}
