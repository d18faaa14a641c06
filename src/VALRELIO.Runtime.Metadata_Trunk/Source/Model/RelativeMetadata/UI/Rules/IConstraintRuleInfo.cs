/*
 * Extends data rule metadata with a multilingual prompt and a multilingual property alias.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IConstraintRuleInfo : IDataRuleInfo
    {
        MultilingualField Prompt { get; set; }
        MultilingualField PropertyAlias { get; set; }
    }
}
