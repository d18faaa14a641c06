/*
 * Ties an operation to an event: EventName is settable, Event is read-only, and ArgumentMapping
 * holds extended data.
 */
namespace VALRELIO.Runtime.Metadata.Model.Service
{
    public interface IOperationEventInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        IExtendDataList ArgumentMapping { get; }

        string EventName { get; set; }
        Event.IEventInfo Event { get; }
    }
}
