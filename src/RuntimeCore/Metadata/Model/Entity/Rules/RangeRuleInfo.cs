/*
 * Declares a generic range rule with lower and upper values of type T, a BoundType for each end,
 * and an IsNegated flag.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// Inclusive and Exclusive are aliases with the same values as Include (0) and Exclude (1), so
    /// parsing either name yields the same value; Ignore is 2.
    /// </summary>
    public enum BoundType
    {
        Include,
        Exclude,
        Ignore,
        Inclusive = Include,
        Exclusive = Exclude
    }
    public interface IRangeRuleInfo<T> : IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        T Lower
        {
            get;
            set;
        }
        BoundType LowerBound
        {
            get;
            set;
        }
        T Upper
        {
            get;
            set;
        }
        BoundType UpperBound
        {
            get;
            set;
        }
        bool IsNegated
        {
            get;
            set;
        }
    }
}
