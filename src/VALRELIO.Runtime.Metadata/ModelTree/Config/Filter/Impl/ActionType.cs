/*
 * Whether a filter match includes or excludes.
 */
namespace VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl
{
    public enum ActionType
    {
        Include,
        Exclude
    }
}
