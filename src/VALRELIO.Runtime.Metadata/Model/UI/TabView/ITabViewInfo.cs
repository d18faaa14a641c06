/*
 * A view that holds a list of tabs.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.TabView
{
    public interface ITabViewInfo : IBaseView
    {
        MetadataList<ITabInfo> Tabs { get; }
    }
}
