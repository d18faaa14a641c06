/*
 * Describes an event raised by a service operation, stored as an event name plus an argument
 * mapping list. Event resolves the name by walking the owner chain up to the nearest service
 * descriptor and searching the events that descriptor returns.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model.Event;
using System;


namespace VALRELIO.Runtime.Metadata.Model.Service
{
    /// <summary>
    /// Service operation event definition
    /// </summary>
    [XStreamAlias("operationEvent")]
    public class OperationEventInfo : AbstractMetadataObject, IOperationEventInfo
    {
        private string eventName;
        private ExtendDataList argumentMapping;

        public OperationEventInfo()
        {
            // The list is created once here with this object and the name "argumentMapping", and
            // ArgumentMapping has no setter, so callers edit its entries rather than replace the
            // list.
            argumentMapping = new ExtendDataList(this, "argumentMapping");
        }

        /// <summary>
        /// the argument mapping for the operation event
        /// </summary>
        [Validation.Validators.Service.OperationEventArgsValidator]
        public IExtendDataList ArgumentMapping
        {
            get { return argumentMapping; }
        }

        /// <summary>
        /// Recurses through Owner links, starting from the given object, until it reaches an
        /// IServiceDescriptor or a null owner; with no descriptor in the chain the result is null.
        /// </summary>
        private IServiceDescriptor GetOwner(IOwnerAware owner)
        {
            if (owner is IServiceDescriptor)
                return owner as IServiceDescriptor;
            else if (owner == null)
                return null;
            return GetOwner(owner.Owner);
        }

        /// <summary>
        /// name of the event, literally pointing to an Event metadata object
        /// </summary>
        [Validation.Validators.Service.OperationEventValidator]
        public String EventName
        {
            get { return eventName; }
            set
            {
                if (NotifyEnabled)
                {
                    String old = EventName;
                    eventName = value;
                    OnPropertyChanged("EventName", old, value);
                }
                else
                    eventName = value;
            }
        }
        /// <summary>
        /// the dereferenced event metadata object
        /// </summary>
        public IEventInfo Event
        {
            get
            {
                var owner = GetOwner(this);
                if (owner == null)
                    return null;
                else if (owner.GetAllEvents().Count() == 0)
                    return null;
                // Matching is exact and case-sensitive on Name; a null EventName or no match
                // returns null.
                return owner.GetAllEvents().FirstOrDefault((op) => this.EventName != null && this.EventName.Equals(op.Name));
            }
        }

    }
}
