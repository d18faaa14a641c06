/*
 * Distinguishes toolbar categories by role; IToolbarCategoryInfo.Type holds one of these.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum CategoryType
    {
        NormalToolbar,
        PagingToolbar,
        CommandToolbar
    }
}
