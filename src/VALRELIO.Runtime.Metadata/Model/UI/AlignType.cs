/*
 * Horizontal alignment, used for toolbar buttons through IToolbarCategoryInfo.ButtonAlign.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum AlignType
    {
        Left,
        Center,
        Right
    }
}
