/*
 * Root menu metadata holding a list of menu items. The list is created on first read with this
 * object as owner under the name "Items", so Items is never null.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI.Menu
{
    /// <summary>
    /// 菜单元数据。
    /// </summary>
    [XStreamAlias("menu")]
    public class MenuInfo : ValueChangeNotifier, IMenuInfo
    {
        private MetadataList<IMenuItemInfo> items;

        public MetadataList<IMenuItemInfo> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<IMenuItemInfo>(this, "Items");
                }
                return items;
            }
        }
    }
}
