/*
 * Describes a query built over an entity. IQueryEntityInfo is itself an IEntityInfo, with its base
 * entity given both by name and as an object, plus an alias, group, distinct and no-lock flags, a
 * filter expression, get-only parameters, and lists of filters, sorts and joins. Its columns are
 * IQueryPropertyInfo entries, each with an expression, visibility, filter and sort flags, an
 * Aggregator and a column name. IQueryPropertyMapping ties a property name to a related entity
 * alias, and GetEntityByAlias resolves an alias to an entity.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /// <summary>
    /// Min is 0, so an unset Aggregator reads as Min rather than None, which is 6.
    /// </summary>
    public enum Aggregator
    {
        Min,
        Max,
        Avg,
        Sum,
        Count,
        CountDistinct,
        None
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /// <summary>
    /// Expression is declared here and also by IQueryExpressionMapping with the same type, so a
    /// single public property satisfies both.
    /// </summary>
    public interface IQueryPropertyInfo : IPropertyInfo, IMetadataObject, IOwnerAware, IInheritSupport, IQueryExpressionMapping, IPropertyExpression
    {
        string Expression
        {
            get;
            set;
        }
        bool IsVisible
        {
            get;
            set;
        }
        bool IsFilterable
        {
            get;
            set;
        }
        bool IsSortable
        {
            get;
            set;
        }
        Aggregator Aggregator
        {
            get;
            set;
        }
        string ColumnName
        {
            get;
            set;
        }
        /// <summary>
        /// IsAggregated is get-only, while the Aggregator beside it is settable.
        /// </summary>
        bool IsAggregated
        {
            get;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IQueryPropertyMapping : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string PropertyName
        {
            get;
            set;
        }
        string RelatedEntityAlias
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /// <summary>
    /// Parameters is a get-only string array, unlike the settable FilterExpression.
    /// </summary>
    public interface IQueryEntityInfo : IEntityInfo, IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        string EntityName
        {
            get;
            set;
        }
        bool IsSupportGroup
        {
            get;
            set;
        }
        bool IsDistinct
        {
            get;
            set;
        }
        string FilterExpression
        {
            get;
            set;
        }
        string EntityAlias
        {
            get;
            set;
        }
        string[] Parameters
        {
            get;
        }
        MetadataList<IFilterInfo> Filters
        {
            get;
        }
        MetadataList<ISortInfo> Sorts
        {
            get;
        }
        MetadataList<IJoinInfo> Joins
        {
            get;
        }
        /// <summary>
        /// IncludeAbstractedEntity has no setter, so only the implementation decides it.
        /// </summary>
        bool IncludeAbstractedEntity
        {
            get;
        }
        IEntityInfo Entity
        {
            get;
            set;
        }
        bool IsNoLock
        {
            get;
            set;
        }
        IQueryPropertyInfo[] GetAllQueryProperties();
        IEntityInfo GetEntityByAlias(string entityAlias);
    }
}
