/*
 * Menu entry with an action string and child items, so entries form a tree.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Menu
{
    public interface IMenuItemInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Action { get; set; }
        MetadataList<IMenuItemInfo> Items { get; }
    }
}
