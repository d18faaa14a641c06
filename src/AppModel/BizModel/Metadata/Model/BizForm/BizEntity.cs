/*
 * Describes a business entity node for a form: namespace, name, alias, table name and master flag
 * are settable, while the parent and target entity names are read-only. DetailEntities holds this
 * same interface type, so entities nest into a tree of any depth, and RefEntities and Properties
 * list its references and properties.
 */
using VALRELIO.Runtime.Metadata.Mapping;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizEntityInfo : IOwnerAware
    {
        string Namespace
        {
            get;
            set;
        }
        string Name
        {
            get;
            set;
        }
        IMultilingualField Alias
        {
            get;
            set;
        }
        string ParentEntityName
        {
            get;
        }
        string TableName
        {
            get;
            set;
        }
        bool IsMasterEntity
        {
            get;
            set;
        }
        string TargetEntityName
        {
            get;
        }
        NoKeyNotifierList<IBizEntityInfo> DetailEntities
        {
            get;
        }
        NoKeyNotifierList<IRefEntityInfo> RefEntities
        {
            get;
        }
        NoKeyNotifierList<IBizPropertyInfo> Properties
        {
            get;
        }
    }
}
