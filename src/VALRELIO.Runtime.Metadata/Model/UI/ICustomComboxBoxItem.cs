/*
 * A plain text and value pair for a custom combo box.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface ICustomComboxBoxItem
    {
        string Text { get; set; }
        string Value { get; set; }
    }
}
