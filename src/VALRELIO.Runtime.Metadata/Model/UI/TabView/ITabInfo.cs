/*
 * One tab in a tab view, referencing a view through a string and carrying events plus hidden and
 * disabled flags.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.TabView
{
    public interface ITabInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<IComponentEventInfo> Events { get; }
        
        string ViewRef { get; set; }

        bool Hidden { get; set; }
        bool Disabled { get; set; }
    }
}
