/*
 * Calculation rule applying an AggregationType to a named property, with link property and Having
 * strings.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IAggregationRuleInfo : ICalculationInfo
    {
        AggregationType AggregationType { get; set; }
        string LinkPropertyName { get; set; }
        string AggregationPropertyName { get; set; }
        string Having { get; set; }
    }
}
