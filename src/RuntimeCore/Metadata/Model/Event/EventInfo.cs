/*
 * Declares event metadata made of a trigger type and a get-only list of IArgumentInfo arguments.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
using VALRELIO.Runtime.Metadata.Model.Service;
namespace VALRELIO.Runtime.Metadata.Model.Event
{
    /// <summary>
    /// Before is 0 and so the default; After is 1 and Both is 2.
    /// </summary>
    public enum EventTriggerType
    {
        Before,
        After,
        Both
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Event
{
    public interface IEventInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        EventTriggerType TriggerType
        {
            get;
            set;
        }
        MetadataList<IArgumentInfo> Arguments
        {
            get;
        }
    }
}
