/*
 * Lists the aggregations a measure can apply, from None and plain totals to first, last or
 * non-empty picks.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public enum AggFun
    {
        None,
        Count,
        Sum,
        Max,
        Min,
        DistinctCount,
        AverageOfChildren,
        FirstChild,
        LastChild,
        FirstNonEmpty,
        LastNonEmpty
    }
}
