/*
 * The trend setting of a measure: None, High or Low.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public enum Trend
    {
        None,
        High,
        Low
    }
}
