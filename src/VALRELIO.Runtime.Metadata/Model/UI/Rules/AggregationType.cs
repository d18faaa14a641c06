/*
 * Aggregate function applied by an aggregation rule.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public enum AggregationType
    {
        Sum,
        Avg,
        Max,
        Min
    }
}
