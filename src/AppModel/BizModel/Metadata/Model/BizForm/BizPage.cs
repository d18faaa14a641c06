/*
 * Defines business pages and the views placed on them. IBizPageBaseInfo carries identity, URL,
 * parameters, description and an auth flag, and IBizPageInfo adds data-source details, popup
 * sizing and a Views list. Entity, grid, tab and toolbar views all extend IBizPageViewInfo, so a
 * Views list can hold any of them. Tabs refer to other views by a settable name and expose the
 * matching view object as get-only. IRefPageConfig holds a referenced page's input and output
 * lookup mappings and its size.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.UI;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizPageBaseInfo : IOwnerAware
    {
        /// <summary>
        /// FullName has no setter, unlike Namespace and Name, so it cannot be assigned through this
        /// interface.
        /// </summary>
        string FullName
        {
            get;
        }
        string Namespace
        {
            get;
            set;
        }
        string Name
        {
            get;
            set;
        }
        MultilingualField Alias
        {
            get;
            set;
        }
        string Url
        {
            get;
        }
        /// <summary>
        /// Params is get-only, so page parameters are edited through the returned PageParamsInfo
        /// object.
        /// </summary>
        PageParamsInfo Params
        {
            get;
        }
        MultilingualField Description
        {
            get;
            set;
        }
        bool NeedAuth
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizPageInfo : IBizPageBaseInfo, IOwnerAware
    {
        string ParentPageName
        {
            get;
        }
        string MasterEntityName
        {
            get;
        }
        string DetailEntityName
        {
            get;
            set;
        }
        /// <summary>
        /// DataSourceType and DataSourceName are read-only here, while DetailEntityName can be set.
        /// </summary>
        BizPageDataSourceType DataSourceType
        {
            get;
        }
        string DataSourceName
        {
            get;
        }
        bool IsPopupWindow
        {
            get;
            set;
        }
        int PageWidth
        {
            get;
            set;
        }
        int PageHeight
        {
            get;
            set;
        }
        /// <summary>
        /// Tab, toolbar, entity and grid views all extend IBizPageViewInfo, so any of them can be
        /// stored in this list.
        /// </summary>
        NoKeyNotifierList<IBizPageViewInfo> Views
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Serves as the common base of every view kind in this model, with size flags, a get-only
    /// TargetView and a back-reference to its page.
    /// </summary>
    public interface IBizPageViewInfo : IOwnerAware
    {
        string Name
        {
            get;
            set;
        }
        IMultilingualField Text
        {
            get;
            set;
        }
        bool Visible
        {
            get;
            set;
        }
        bool AutoWidth
        {
            get;
            set;
        }
        bool AutoHeight
        {
            get;
            set;
        }
        int Width
        {
            get;
            set;
        }
        int Height
        {
            get;
            set;
        }
        IBaseView TargetView
        {
            get;
        }
        /// <summary>
        /// BizPage is typed as the concrete BizPageInfo class rather than an interface.
        /// </summary>
        BizPageInfo BizPage
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Keeps a view reference in two forms, a settable RefView name and a get-only BizRefView
    /// object, the same pattern IBizWindowView uses.
    /// </summary>
    public interface IBizTabInfo : IOwnerAware
    {
        string RefView
        {
            get;
            set;
        }
        VALRELIO.Runtime.Metadata.Model.UI.TabView.ITabInfo TargetTab
        {
            get;
        }
        IBizPageViewInfo BizRefView
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizTabViewInfo : IBizPageViewInfo, IOwnerAware
    {
        VALRELIO.Runtime.Metadata.Model.UI.TabView.TabPosition TabPosition
        {
            get;
            set;
        }
        /// <summary>
        /// ActiveTabIndex is a plain int, and the interface does not tie its range to the size of
        /// Tabs.
        /// </summary>
        int ActiveTabIndex
        {
            get;
            set;
        }
        NoKeyNotifierList<IBizTabInfo> Tabs
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// NormalToolbar is 0 and so the default value, PagingToolbar is 1 and CommandToolbar is 2.
    /// </summary>
    public enum BizToolbarCategoryType
    {
        NormalToolbar,
        PagingToolbar,
        CommandToolbar
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizToolbarCategoryInfo : IOwnerAware
    {
        string Name
        {
            get;
            set;
        }
        IMultilingualField Text
        {
            get;
            set;
        }
        BizToolbarCategoryType CategoryType
        {
            get;
            set;
        }
        BizToolbarAlignType AlignType
        {
            get;
            set;
        }
        /// <summary>
        /// Items is a MetadataList, whereas the views keep their categories in NoKeyNotifierList.
        /// </summary>
        MetadataList<IToolbarItemInfo> Items
        {
            get;
        }
        IToolbarCategoryInfo TargetCategory
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizToolbarViewInfo : IBizPageViewInfo, IOwnerAware
    {
        NoKeyNotifierList<IBizToolbarCategoryInfo> Categories
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Holds the referenced page's name, a get-only set of input and output LookupMappings, and
    /// settable size values.
    /// </summary>
    public interface IRefPageConfig : IOwnerAware
    {
        string RefPageName
        {
            get;
            set;
        }
        VALRELIO.Runtime.Metadata.Model.UI.EntityView.LookupMappings RefPageInputParams
        {
            get;
        }
        VALRELIO.Runtime.Metadata.Model.UI.EntityView.LookupMappings RefPageOutputParams
        {
            get;
        }
        int Hight
        {
            get;
            set;
        }
        int Width
        {
            get;
            set;
        }
    }
}
