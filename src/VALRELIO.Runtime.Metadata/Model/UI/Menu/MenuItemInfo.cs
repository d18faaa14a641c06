/*
 * Menu entry metadata with an action string and a nested list of child items, so menus can nest to
 * any depth. The child list is created on first read.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Menu
{
    /// <summary>
    /// 菜单项元数据。
    /// </summary>
    [XStreamAlias("menuItem")]
    public class MenuItemInfo : AbstractMetadataObject, IMenuItemInfo
    {
        private MetadataList<IMenuItemInfo> items;

        private string action;
        public string Action
        {
            get { return action; }
            // Assigns the field directly and never raises OnPropertyChanged, whatever the value of
            // NotifyEnabled.
            set { action = value; }
        }

        public MetadataList<IMenuItemInfo> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<IMenuItemInfo>(this, "items");
                }
                return items;
            }
        }


    }
}
