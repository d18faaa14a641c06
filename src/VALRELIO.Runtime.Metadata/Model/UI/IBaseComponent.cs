/*
 * Common base for UI components: a ComponentType plus property and event lists, with GetProperty
 * and GetEvent looking entries up by name.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IBaseComponent : IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<IComponentPropertyInfo> Properties { get; }
        MetadataList<IComponentEventInfo> Events { get; }
        ComponentType Type { get; set; }
        IComponentPropertyInfo GetProperty(string propertyName);
		IComponentEventInfo GetEvent(string eventName);
    }
}
