/*
 * Declares the base property contract: settable data type, nullability and multilingual flags,
 * plus a get-only owning entity and IsUpdateable, IsKey and IsAutoGenerate flags. Persistent, link
 * and query properties all extend it.
 */
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    public interface IPropertyInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        DataType DataType
        {
            get;
            set;
        }
        bool IsNullable
        {
            get;
            set;
        }
        bool IsMultilingual
        {
            get;
            set;
        }
        IEntityInfo Entity
        {
            get;
        }
        bool IsUpdateable
        {
            get;
        }
        bool IsKey
        {
            get;
        }
        bool IsAutoGenerate
        {
            get;
        }
    }
}
