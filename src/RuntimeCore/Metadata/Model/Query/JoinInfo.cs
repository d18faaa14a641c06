/*
 * Describes query joins. IJoinInfo names the joined entity, a relation path, an alias and a join
 * type, and it holds a list of conditions and a list of nested SubJoins. CreateCondition returns a
 * new condition object. Each condition pairs a left and a right property name with a JoinOperator.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IJoinCondition : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string LeftPropertyName
        {
            get;
            set;
        }
        string RightPropertyName
        {
            get;
            set;
        }
        JoinOperator Operator
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IJoinInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string EntityName
        {
            get;
            set;
        }
        string RelationPath
        {
            get;
            set;
        }
        MetadataList<IJoinCondition> JoinConditions
        {
            get;
        }
        string JoinAlias
        {
            get;
            set;
        }
        JoinType JoinType
        {
            get;
            set;
        }
        /// <summary>
        /// SubJoins has the same element type as the parent list, so joins nest to any depth.
        /// </summary>
        MetadataList<IJoinInfo> SubJoins
        {
            get;
        }
        /// <summary>
        /// Entity is settable here beside the EntityName string.
        /// </summary>
        IEntityInfo Entity
        {
            get;
            set;
        }
        IJoinCondition CreateCondition();
    }
}
