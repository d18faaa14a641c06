/*
 * When a component rule fires: before, after or on timing.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum TriggerMode
    {
        before,
        after,
        timing
    }
}
