/*
 * Constraint testing a string with a StringOperator against Value.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IStringRuleInfo : IConstraintRuleInfo
    {
        StringOperator Operator { get; set; }
        string Value { get; set; }
    }
}
