/*
 * Declares a rule that compares the ruled property with another property, named by
 * PropertyToCompare, using one of six ComparisonType operators.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// Equal is 0 and so the default; LessEqual is 5.
    /// </summary>
    public enum ComparisonType
    {
        Equal,
        NotEqual,
        GreatThan,
        GreatEqual,
        LessThan,
        LessEqual
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface IPropertyComparisionRuleInfo : IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string PropertyToCompare
        {
            get;
            set;
        }
        ComparisonType ComparisonOperator
        {
            get;
            set;
        }
    }
}
