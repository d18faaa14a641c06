/*
 * Declares a uniqueness rule over a get-only list of property names.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface IUniqueRuleInfo : IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        NoKeyNotifierList<string> UniquePropertyNames
        {
            get;
        }
    }
}
