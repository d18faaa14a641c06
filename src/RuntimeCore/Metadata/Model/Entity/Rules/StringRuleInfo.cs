/*
 * Declares a rule that tests a string against Value using one of five StringOperator choices;
 * StartWith is 0 and so the default.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public enum StringOperator
    {
        StartWith,
        EndWith,
        Contains,
        Equal,
        NotEqual
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface IStringRuleInfo : IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        StringOperator Operator
        {
            get;
            set;
        }
        string Value
        {
            get;
            set;
        }
    }
}
