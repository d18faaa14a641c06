/*
 * Describes a relation between two persistent entities. Each end is given by a settable entity
 * name and property name, and also as a settable entity object and a get-only link property.
 * RelationType selects the kind of relation, and ColumnName and ColumnMappingProperty are
 * read-only. ILinkPropertyInfo.Relation points back to this type.
 */
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    /// <summary>
    /// OneToOne is 0 and so the default, OneToMany is 1, ManyToOne is 2 and Embedded is 3.
    /// </summary>
    public enum RelationType
    {
        OneToOne,
        OneToMany,
        ManyToOne,
        Embedded
    }
    /// <summary>
    /// IsCompose and IsAbstracted are settable here, whereas ILinkPropertyInfo exposes the same
    /// names as get-only.
    /// </summary>
    public interface IRelationInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        bool IsCompose
        {
            get;
            set;
        }
        bool IsBidirectional
        {
            get;
            set;
        }
        bool IsAbstracted
        {
            get;
            set;
        }
        string SourcePropertyName
        {
            get;
            set;
        }
        string DestinationPropertyName
        {
            get;
            set;
        }
        string SourceEntityName
        {
            get;
            set;
        }
        string DestinationEntityName
        {
            get;
            set;
        }
        RelationType RelationType
        {
            get;
            set;
        }
        ILinkPropertyInfo SourceProperty
        {
            get;
        }
        ILinkPropertyInfo DestinationProperty
        {
            get;
        }
        IPersistentEntityInfo SourceEntity
        {
            get;
            set;
        }
        IPersistentEntityInfo DestinationEntity
        {
            get;
            set;
        }
        string ColumnName
        {
            get;
        }
        ILinkPropertyInfo ColumnMappingProperty
        {
            get;
        }
    }
}
