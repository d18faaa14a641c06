/*
 * Root metadata object for a service, grouping its operations and the events it declares.
 */
namespace VALRELIO.Runtime.Metadata.Model.Service
{
    public interface IServiceInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<IOperationInfo> Operations { get; }
        MetadataList<Event.IEventInfo> Events { get; }
    }
}
