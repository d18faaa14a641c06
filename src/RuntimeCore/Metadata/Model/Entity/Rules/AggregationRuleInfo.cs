/*
 * Declares an aggregation rule that is both a calculation and a rule, with an AggregationType, a
 * link property name, an aggregation property name and a Having string.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// Sum is 0 and so the default; Min is 3.
    /// </summary>
    public enum AggregationType
    {
        Sum,
        Avg,
        Max,
        Min
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface IAggregationRuleInfo : ICalculationInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        AggregationType AggregationType
        {
            get;
            set;
        }
        string LinkPropertyName
        {
            get;
            set;
        }
        string AggregationPropertyName
        {
            get;
            set;
        }
        string Having
        {
            get;
            set;
        }
    }
}
