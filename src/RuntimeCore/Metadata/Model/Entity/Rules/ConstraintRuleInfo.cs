/*
 * Adds a multilingual Prompt to the base rule. The custom, expression, number, comparison, range,
 * regex, string and unique rules all extend this interface.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface IConstraintRuleInfo : IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        MultilingualField Prompt
        {
            get;
            set;
        }
    }
}
