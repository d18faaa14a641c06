/*
 * Records a business event a component hooks into, as a metadata object name plus an event name on
 * that object. TargetEvent turns the pair into an IEventInfo through the Engine property, which
 * the caller has to assign first. The engine and the resolved event are excluded from
 * serialization. Both name setters raise OnPropertyChanged only while NotifyEnabled is on.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 业务组件中引用的业务事件信息
    /// </summary>
    [XStreamAlias("bizEvent")]
    public class BizEventInfo :ValueChangeNotifier, IBizEventInfo
    {        
        private String metadataObjectName;

        /// <summary>
        /// 挂接的元数据对象
        /// </summary>
        public String MetadataObjectName
        {
            get
            {
                return metadataObjectName;
            }
            set 
            {
                if (NotifyEnabled)
                {
                    String old = this.metadataObjectName;
                    this.metadataObjectName = value;
                    this.OnPropertyChanged("MetadataObjectName", old, value);
                }
                else
                {
                    this.metadataObjectName = value;
                }
            }
        }

        private String eventName;

        /// <summary>
        /// 挂接的事件名称
        /// </summary>
        public String EventName
        {
            get
            {
                return eventName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // Old value captured before the write so the change event reports both names.
                    String old = this.eventName;
                    this.eventName = value;
                    this.OnPropertyChanged("EventName", old, value);
                }
                else
                {
                    this.eventName = value;
                }
            }
        }

        [XStreamOmitField]
        private IEventInfo targetEvent;

        /// <summary>
        /// Not serialized; without an engine TargetEvent skips the lookup and returns the
        /// targetEvent field.
        /// </summary>
        [XStreamOmitField]
        private IMetadataEngine engine;
        public IMetadataEngine Engine
        {
            get 
            {
                return this.engine;
            }
            set
            {
                this.engine = value;
            }
        }
        /// <summary>
        /// 目标事件
        /// </summary>
        public IEventInfo TargetEvent
        {
            get
            {
                // Checked once outside the lock and again inside it, with the lock taken on this
                // instance.
                if (targetEvent == null)
                {
                    lock (this)
                    {
                        if (targetEvent == null && this.Engine != null)
                        {
                            // Looks up the root object by the stored name; its ObjectType picks
                            // which event collection is searched.
                            IRootMetadataObject metadata = this.Engine.GetObject(this.metadataObjectName);
                            if (metadata.ObjectType == RootObjectType.Entity)
                            {
                                // For entities, every event of the persistent entity is gathered;
                                // Single throws if no event or more than one event has the stored
                                // name.
                                IEventInfo[] events
                                   = (metadata as IPersistentEntityInfo).GetAllEvents();

                                return events.Single(e => e.Name == this.eventName);
                            }
                            else if (metadata.ObjectType == RootObjectType.Service)
                            {
                                // For services, the Events collection is indexed by the event
                                // name.
                                return (metadata as IServiceInfo).Events[eventName];
                            }
                        }
                    }
                }

                // Reached when no engine is set, or when the object is neither an entity nor a
                // service.
                return targetEvent;
            }
        }
    }
}
