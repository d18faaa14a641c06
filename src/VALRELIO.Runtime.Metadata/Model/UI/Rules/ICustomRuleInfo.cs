/*
 * Constraint rule naming a type in TypeName, with extended-data arguments.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface ICustomRuleInfo : IConstraintRuleInfo
    {
        string TypeName { get; set; }
        ExtendDataList Arguments { get; }
    }
}
