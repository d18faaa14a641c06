/*
 * Grid header cell with multilingual text and column and row spans.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IHeaderColumnInfo
    {
        MultilingualField Text { get; set; }
        int ColSpan { get; set; }
        int RowSpan { get; set; }
    }
}
