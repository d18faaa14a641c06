/*
 * Declares the base contract for entity metadata: a settable key and type code, a Properties list,
 * a name indexer, and a method returning all properties as an array. FindByExtendMap is overloaded
 * to take either a key alone or a key and a value, and IsAssignableFrom tests another entity
 * against this one. IPersistentEntityInfo and IQueryEntityInfo both extend this interface.
 */
using System;
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    public interface IEntityInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        IEntityKeyInfo EntityKey
        {
            get;
            set;
        }
        string TypeCode
        {
            get;
            set;
        }
        MetadataList<IPropertyInfo> Properties
        {
            get;
        }
        IPropertyInfo this[string propertyName]
        {
            get;
        }
        IPropertyInfo[] GetAllProperties();
        IPropertyInfo FindByExtendMap(string key, string value);
        IPropertyInfo FindByExtendMap(string key);
        bool IsAssignableFrom(IEntityInfo entity);
    }
}
