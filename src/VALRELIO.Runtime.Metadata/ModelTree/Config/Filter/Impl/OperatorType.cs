/*
 * Comparison operators for filter configuration, in the same order as ComparisonType.
 */
namespace VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl
{
    public enum OperatorType
    {
        Equal,
        NotEqual,
        GreatThan,
        GreatEqual,
        LessThan,
        LessEqual
    }
}
