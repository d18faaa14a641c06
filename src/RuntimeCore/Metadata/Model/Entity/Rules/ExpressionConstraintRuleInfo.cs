/*
 * Holds a constraint as a settable Expression string together with a settable Dependency string.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface IExpressionConstraintRuleInfo : IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Expression
        {
            get;
            set;
        }
        string Dependency
        {
            get;
            set;
        }
    }
}
