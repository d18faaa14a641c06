/*
 * Models the option list of a drop-down box as metadata. The container exposes an Items list that
 * is created on first read and bound to the container. Each option pairs a display text with a
 * stored value.
 */
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
	/// <summary>
	/// 下拉框选项列表
	/// </summary>
	[XStreamAlias("comboxBoxItems")]
	public class CustomComboxBoxItems : ValueChangeNotifier
	{
        private MetadataList<CustomComboxBoxItem> items;

        public MetadataList<CustomComboxBoxItem> Items
        {
            get
            {
                // The list is created on first access with this object as owner and "Items" as its
                // name, so the getter never returns null and every read returns the same list.
                if (items == null)
                {
                    items = new MetadataList<CustomComboxBoxItem>(this, "Items");
                }
                return items;
            }
        }
    }

    /// <summary>
    /// 下拉框选项
    /// </summary>
    [XStreamAlias("comboxBoxItem")]
    public class CustomComboxBoxItem : AbstractMetadataObject, ICustomComboxBoxItem
    {
        /// <summary>
        /// Text and Value store these fields through plain setters that raise no change
        /// notification, unlike the notifying setters of the rule classes.
        /// </summary>
        private string text;//显示值
        private string value;//存储值

        /// <summary>
        /// 显示值
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 存储值
        /// </summary>
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
