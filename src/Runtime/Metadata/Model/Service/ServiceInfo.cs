/*
 * Defines the service root metadata object. It reports RootObjectType.Service and owns a list of
 * operations and a list of events, both created in the constructor. Its name carries the usual
 * identifier validators plus a root-object name validator bound to the service type. The
 * IServiceDescriptor members are implemented explicitly, so GetAllOperations and GetAllEvents can
 * be called only through that interface, and they return the two lists as arrays.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

using VALRELIO.Runtime.Metadata.Model.Event;

namespace VALRELIO.Runtime.Metadata.Model.Service
{
    /// <summary>
    /// Service metadata definition.
    /// </summary>
    [XStreamAlias("service")]
    [RootMetadataObject("service", RootObjectType.Service)]
    public class ServiceInfo : AbstractRootMetadataObject, IServiceInfo, IServiceDescriptor
    {
        
        private MetadataList<IOperationInfo> operations;

        /// <summary>
        /// service methods/operations of the service.
        /// </summary>
        [Validation.Validators.Entity.MetadataListValidator]
        public MetadataList<IOperationInfo> Operations
        {
            get { return operations; }
        }


        private MetadataList<IEventInfo> events;

        /// <summary>
        /// the events that a service supports.
        /// </summary>
        [Validation.Validators.Entity.MetadataListValidator]
        public MetadataList<IEventInfo> Events
        {
            get { return events; }
        }


        /// <summary>
        /// Constructor of <see cref="ServiceInfo"/>.
        /// </summary>
        public ServiceInfo()
            : base()
        {
            // Both lists take this object as owner and a name equal to their field name. Neither
            // has a setter, so these are the instances the service keeps.
            this.operations = new MetadataList<IOperationInfo>(this, "operations");
            events = new MetadataList<IEventInfo>(this, "events");
        }

        /// <summary>
        /// Name of the service
        /// </summary>
        [VALRELIO.Runtime.Validation.Validators.NotNullOrEmptyValidator]
        [Validation.Validators.Entity.IdentificationStringValidator]
        [Validation.Validators.Entity.IdentificationStringCSKeywordValidator]
        [Validation.Validators.MetadataRootObjectNameValidator(RootObjectType.Service)]
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        public override RootObjectType ObjectType
        {
            get { return RootObjectType.Service; }
        }

        #region ServiceDescriptor
        IOperationInfo[] IServiceDescriptor.GetAllOperations()
        {
            // Callers get an array built by ToArray, not the MetadataList itself.
            return this.Operations.ToArray();
        }

        IEventInfo[] IServiceDescriptor.GetAllEvents()
        {
            // Reads the events field directly, while GetAllOperations goes through the Operations
            // property; both return an array built by ToArray.
            return events.ToArray();
        }
        #endregion

       
    }
}
