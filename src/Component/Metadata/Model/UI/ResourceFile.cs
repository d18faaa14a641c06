/*
 * Models resource references for serialization. Front-end Css and Js file sets hold
 * AbstractFileItem entries, and back-end Action, Rule and Function libraries hold
 * AbstractResLibItem entries. Each concrete class differs only by its XStreamAlias element name.
 * Item lists are created lazily and owned by their container under the member name "Items". Item
 * properties raise change notifications only when notification is enabled.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 表示单个前端Css/Js资源文件
    /// </summary>
    public abstract class AbstractResourceFile : ValueChangeNotifier
    {
        private MetadataList<AbstractFileItem> items;

        /// <summary>
        /// Created on first read with this object as owner. Its element type is AbstractFileItem,
        /// so it accepts both Css and Js items.
        /// </summary>
        public MetadataList<AbstractFileItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<AbstractFileItem>(this, "Items");
                }
                return items;
            }
        }
    }

    [XStreamAlias("resourceCss")]
    public class ResourceCss : AbstractResourceFile { }
    [XStreamAlias("resourceJs")]
    public class ResourceJs : AbstractResourceFile { }

    /// <summary>
    /// 表示Action/Rule/Function等后端资源库
    /// </summary>
    public abstract class AbstractResourceLib : ValueChangeNotifier
    {
        private MetadataList<AbstractResLibItem> items;

        /// <summary>
        /// Same lazy creation as the file list, here typed to AbstractResLibItem.
        /// </summary>
        public MetadataList<AbstractResLibItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<AbstractResLibItem>(this, "Items");
                }
                return items;
            }
        }
    }

    [XStreamAlias("resourceAction")]
    public class ResourceAction : AbstractResourceLib { }
    [XStreamAlias("resourceRule")]
    public class ResourceRule : AbstractResourceLib { }
    [XStreamAlias("resourceFunction")]
    public class ResourceFunction : AbstractResourceLib { }

    #region 具体的Css/Js资源条目

    /// <summary>
    /// 表示Css/Js资源文件条目
    /// </summary>
    public abstract class AbstractFileItem : AbstractMetadataObject
    {
        private string fileName;

        public string FileName
        {
            get { return fileName; }
            // With notification on, the previous name is captured before overwriting so
            // OnPropertyChanged receives both old and new values; with it off, the field is just
            // assigned.
            set
            {
                if (NotifyEnabled)
                {
                    var old = fileName;
                    fileName = value;
                    OnPropertyChanged("FileName", old, value);
                }
                else fileName = value;
            }
        }

        /// <summary>
        /// Each concrete item returns a constant: ResourceCssItem gives Style, ResourceJsItem gives
        /// Script.
        /// </summary>
        public abstract ResourceFileMode Mode { get; }
    }

    [XStreamAlias("resourceCssItem")]
    public class ResourceCssItem : AbstractFileItem
    {
        public override ResourceFileMode Mode
        {
            get { return ResourceFileMode.Style; }
        }
    }

    [XStreamAlias("resourceJsItem")]
    public class ResourceJsItem : AbstractFileItem
    {
        public override ResourceFileMode Mode
        {
            get { return ResourceFileMode.Script; }
        }
    }

    #endregion
    #region 前端后端资源库条目

    /// <summary>
    /// 表示资源库条目
    /// </summary>
    public abstract class AbstractResLibItem : AbstractMetadataObject
    {
        private string libraryName;

        public string LibraryName
        {
            get { return libraryName; }
            // Same notify-or-assign pattern as FileName; the old value is read through the getter,
            // which returns the field.
            set
            {
                if (NotifyEnabled)
                {
                    var old = LibraryName;
                    libraryName = value;
                    OnPropertyChanged("LibraryName", old, value);
                }
                else libraryName = value;
            }
        }
    }

    /// <summary>
    /// The three library item classes add nothing beyond their serialization alias.
    /// </summary>
    [XStreamAlias("resourceActionItem")]
    public class ResourceActionItem : AbstractResLibItem
    {
    }

    [XStreamAlias("resourceRuleItem")]
    public class ResourceRuleItem : AbstractResLibItem
    {
    }

    [XStreamAlias("resourceFunctionItem")]
    public class ResourceFunctionItem : AbstractResLibItem
    {
    }

    #endregion
}
