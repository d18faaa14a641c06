/*
 * One toolbar group of a view, holding its items with a CategoryType, button alignment, position
 * and data source; MaxPageSize is an int with no range checked here.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IToolbarCategoryInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        CategoryType Type { get; set; }

        AlignType ButtonAlign { get; set; }

        MetadataList<IToolbarItemInfo> Items { get; }

        string DataSource { get; set; }
        string Cls { get; set; }
        ToolbarPosition Position { get; set; }
        int MaxPageSize { get; set; }
    }
}
