/*
 * Describes an entity's key: the key property's name, how its value is generated, and get-only
 * links to the owning entity and the key property object.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    /// <summary>
    /// Auto is 0, so an unset GenerateType field reads as Auto; Assigned is 1.
    /// </summary>
    public enum GenerateType
    {
        Auto,
        Assigned
    }
    public interface IEntityKeyInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string PropertyName
        {
            get;
            set;
        }
        GenerateType GenerateType
        {
            get;
            set;
        }
        IEntityInfo Entity
        {
            get;
        }
        IPropertyInfo KeyProperty
        {
            get;
        }
    }
}
