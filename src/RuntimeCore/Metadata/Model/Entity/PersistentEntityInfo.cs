/*
 * Extends entity metadata with table mapping, inheritance and behaviour. The parent entity and the
 * table are each settable both by name and as an object, and the interface does not link the two
 * forms together. Operations, events and rules are get-only lists, and the GetAll methods return
 * arrays. FetchProperties writes into a caller-supplied collection instead of returning a value,
 * while ForeachProperties takes only a predicate; both take an includeParent flag.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Table;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    public interface IPersistentEntityInfo : IEntityInfo, IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        bool IsAbstracted
        {
            get;
            set;
        }
        string ParentEntityName
        {
            get;
            set;
        }
        string TableName
        {
            get;
            set;
        }
        IDataTableInfo Table
        {
            get;
            set;
        }
        MetadataList<IOperationInfo> Operations
        {
            get;
        }
        MetadataList<IEventInfo> Events
        {
            get;
        }
        MetadataList<IRuleInfo> Rules
        {
            get;
        }
        /// <summary>
        /// AllowSubUseMyTable is settable, while UseParentTable is read-only.
        /// </summary>
        bool AllowSubUseMyTable
        {
            get;
            set;
        }
        bool UseParentTable
        {
            get;
        }
        void FetchProperties(ICollection<IPropertyInfo> list, MetadataPredicate<IPropertyInfo> predicate, bool includeParent);
        void ForeachProperties(MetadataPredicate<IPropertyInfo> predicate, bool includeParent);
        IPersistentEntityInfo ParentEntity
        {
            get;
            set;
        }
        /// <summary>
        /// InheritedEntities is returned as an array and has no setter.
        /// </summary>
        IPersistentEntityInfo[] InheritedEntities
        {
            get;
        }
        IPersistentPropertyInfo[] GetAllPersistentProperties();
        ILinkPropertyInfo[] GetAllLinkProperties();
        IPersistentPropertyInfo[] GetAllLobPersistentProperties();
        IOperationInfo[] GetAllOperations();
        IEventInfo[] GetAllEvents();
    }
}
