/*
 * A menu root holding top-level items, each of which may nest further items.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Menu
{
    public interface IMenuInfo : IOwnerAware
    {
        MetadataList<IMenuItemInfo> Items { get; }
    }
}
