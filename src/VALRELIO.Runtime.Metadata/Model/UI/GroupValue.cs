/*
 * Logical combinator for grouped filters, held in IComponentFilterInfo.Value.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum GroupValue
    {
        And,
        Or
    }
}
