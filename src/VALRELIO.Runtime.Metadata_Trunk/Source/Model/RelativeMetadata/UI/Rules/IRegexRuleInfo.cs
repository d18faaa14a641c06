/*
 * A constraint rule that carries a regular expression pattern and its RegexOptions flags.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IRegexRuleInfo : IConstraintRuleInfo
    {
        string Pattern { get; set; }
        RegexOptions Options { get; set; }
    }
}
