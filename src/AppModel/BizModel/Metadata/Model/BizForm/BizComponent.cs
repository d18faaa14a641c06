/*
 * Declares the business-form view metadata for entity views and grid views. An entity view holds
 * categories, and each category has a field list and layout settings. A grid view holds header
 * rows of spanning cells and a list of columns. Each category and column also exposes a get-only
 * Target member typed as a UI-model interface, which ties the business definition to a UI one.
 * IBizEntityViewInfo and IBizGridViewInfo both extend IBizPageViewInfo, so either can be stored in
 * a page's Views list.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
using VALRELIO.Runtime.Metadata.Model.UI;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Groups form fields under one name and text with row, column and label-width settings. Fields
    /// has no setter, so callers change its FormFieldInfo entries in place rather than assigning a
    /// new list.
    /// </summary>
    public interface IBizEntityCategoryInfo : IOwnerAware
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
        int RowCount
        {
            get;
            set;
        }
        int ColCount
        {
            get;
            set;
        }
        int LabelWidth
        {
            get;
            set;
        }
        LayoutStyle LayoutStyle
        {
            get;
            set;
        }
        MetadataList<FormFieldInfo> Fields
        {
            get;
        }
        /// <summary>
        /// TargetCategory has no setter here, so callers cannot redirect the link through this
        /// interface.
        /// </summary>
        IEntityCategoryInfo TargetCategory
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizEntityViewInfo : IBizPageViewInfo, IOwnerAware
    {
        string DataSourceName
        {
            get;
        }
        /// <summary>
        /// CategoryStyle and ReadOnly are settable, while DataSourceName is read-only through this
        /// interface.
        /// </summary>
        CategoryStyle CategoryStyle
        {
            get;
            set;
        }
        bool ReadOnly
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the view's category entries; the list reference itself cannot be replaced through
        /// this interface.
        /// </summary>
        NoKeyNotifierList<IBizEntityCategoryInfo> Categories
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Describes one grid column and also takes part in IOrderComponent, alongside the settable
    /// Order value declared here.
    /// </summary>
    public interface IBizGridColumnInfo : IOwnerAware, IOrderComponent
    {
        string Name
        {
            get;
            set;
        }
        IGridColumnInfo TargetGridColumn
        {
            get;
        }
        IMultilingualField Text
        {
            get;
            set;
        }
        string BindingPath
        {
            get;
            set;
        }
        AlignType Align
        {
            get;
            set;
        }
        int Width
        {
            get;
            set;
        }
        int Order
        {
            get;
            set;
        }
        bool ReadOnly
        {
            get;
            set;
        }
        bool Locked
        {
            get;
            set;
        }
        /// <summary>
        /// Editor is a settable IBaseField, so each column can carry its own field definition for
        /// editing.
        /// </summary>
        IBaseField Editor
        {
            get;
            set;
        }
        GridColumnType ColumnType
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Unlike its neighbours, this interface does not extend IOwnerAware, and its Text is the
    /// concrete MultilingualField class rather than IMultilingualField, so an assigned value must
    /// be of that class.
    /// </summary>
    public interface IBizGridHeaderCellInfo
    {
        MultilingualField Text
        {
            get;
            set;
        }
        /// <summary>
        /// RowSpan and ColSpan are plain ints, and the interface sets no range on them.
        /// </summary>
        int RowSpan
        {
            get;
            set;
        }
        int ColSpan
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizGridHeaderRowInfo : IOwnerAware
    {
        NoKeyNotifierList<IBizGridHeaderCellInfo> Cells
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizGridViewInfo : IBizPageViewInfo, IOwnerAware
    {
        string DataSourceName
        {
            get;
        }
        bool ShowRowNumber
        {
            get;
            set;
        }
        bool ShowFootRow
        {
            get;
            set;
        }
        bool AllowMultiRowSelect
        {
            get;
            set;
        }
        bool ReadOnly
        {
            get;
            set;
        }
        /// <summary>
        /// Header rows and columns are kept in separate get-only lists, so a grid's header layout
        /// is edited independently of its column definitions.
        /// </summary>
        NoKeyNotifierList<IBizGridHeaderRowInfo> Headers
        {
            get;
        }
        NoKeyNotifierList<IBizGridColumnInfo> Columns
        {
            get;
        }
    }
}
