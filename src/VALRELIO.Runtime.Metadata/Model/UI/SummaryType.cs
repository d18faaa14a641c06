/*
 * Summary function for a grid column, with None as the zero value; tagged gridColumnSummaryType.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("gridColumnSummaryType")]
    public enum SummaryType
    {
        None,
        Min,
        Max, 
        Sum,
        Count,
        Average
    }
}
