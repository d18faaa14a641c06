/*
 * Models the CSS and JavaScript files a page references. The container has an owner-bound Items
 * list that is created on first read. Each include item carries a relative file name and an
 * include mode, and both item setters report changes through OnPropertyChanged, with the previous
 * and new values, when notification is on.
 */
using System;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
	/// <summary>
	/// 页面引用的css和js文件集合
	/// </summary>
	[XStreamAlias("resourceInclude")]
	public class PageResourceInclude : ValueChangeNotifier
	{
        private MetadataList<ResourceIncludeItem> items;

        public MetadataList<ResourceIncludeItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<ResourceIncludeItem>(this, "Items");
                }
                return items;
            }
        }
    }

    /// <summary>
    /// 引用项
    /// </summary>
    [XStreamAlias("resourceIncludeItem")]
	public class ResourceIncludeItem : AbstractMetadataObject
	{
        private string fileName;//相对路径
        private IncludeMode mode;

        public string FileName
        {
            get { return fileName; }
            set 
            {
                // When NotifyEnabled is true, the old value is read before the field is
                // overwritten so listeners receive both values; the event fires even when the
                // value did not change. With notification off, the field is set silently.
                if (NotifyEnabled)
                {
                    String oldVal = this.fileName;
                    this.fileName = value;
                    OnPropertyChanged("FileName", oldVal, value);
                }
                else
                {
                    this.fileName = value;
                }
            }
        }
        public IncludeMode Mode
        {
            get { return mode; }
            set
            {
                if (NotifyEnabled)
                {
                    IncludeMode oldVal = this.mode;
                    this.mode = value;
                    OnPropertyChanged("Mode", oldVal, value);
                }
                else
                {
                    this.mode = value;
                }
            }
        }
    }
}
