/*
 * Names a rule type as the string TypeName and carries a get-only Arguments list for it.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface ICustomRuleInfo : IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string TypeName
        {
            get;
            set;
        }
        ExtendDataList Arguments
        {
            get;
        }
    }
}
