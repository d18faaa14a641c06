/*
 * Generic range constraint: each bound has its own BoundType, plus a negation flag.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IRangeRuleInfo<T> : IConstraintRuleInfo
    {
        T Lower { get; set; }
        BoundType LowerBound { get; set; }
        T Upper { get; set; }
        BoundType UpperBound { get; set; }

        bool IsNegated { get; set; }
    }
}
