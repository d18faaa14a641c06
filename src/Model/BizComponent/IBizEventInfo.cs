/*
 * Names an event by the provider's metadata object name and the event name. The event itself is
 * offered as a get-only TargetEvent.
 */
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Model.Service;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 业务构件事件信息
    /// </summary>
    public interface IBizEventInfo : IOwnerAware
    {
        /// <summary>
        /// 事件提供者的；元数据名称
        /// </summary>
        string MetadataObjectName { get; set; }

        string EventName { get; set; }

        IEventInfo TargetEvent { get; }
    }
}
