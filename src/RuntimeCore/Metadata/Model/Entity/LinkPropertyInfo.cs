/*
 * Describes a property that links two persistent entities through a relation, named both as a
 * settable RelationName and as a settable Relation object. Get-only flags and the opposite entity
 * and property describe the shape of the link.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    public interface ILinkPropertyInfo : IPropertyInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string RelationName
        {
            get;
            set;
        }
        string ColumnName
        {
            get;
            set;
        }
        bool IsAbstracted
        {
            get;
        }
        /// <summary>
        /// This Entity is typed IPersistentEntityInfo and hides IPropertyInfo.Entity, so an
        /// implementer must supply both, and code holding an IPropertyInfo reference reaches the
        /// IEntityInfo version.
        /// </summary>
        IPersistentEntityInfo Entity
        {
            get;
        }
        IRelationInfo Relation
        {
            get;
            set;
        }
        bool IsCompose
        {
            get;
        }
        bool IsSource
        {
            get;
        }
        bool IsCollection
        {
            get;
        }
        bool IsOverride
        {
            get;
        }
        IPersistentEntityInfo OppositeEntity
        {
            get;
        }
        ILinkPropertyInfo OppositeProperty
        {
            get;
        }
    }
}
