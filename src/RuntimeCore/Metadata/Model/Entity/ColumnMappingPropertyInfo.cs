/*
 * Describes a property-to-column mapping in which Name, ColumnName and DataType are settable, and
 * the underlying IPropertyInfo and its IPersistentEntityInfo are get-only. Unlike the other entity
 * interfaces here, it does not extend IMetadataObject.
 */
using VALRELIO.Runtime.Metadata.Model.Table;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    public interface IColumnMappingPropertyDescriptor
    {
        string Name
        {
            get;
            set;
        }
        string ColumnName
        {
            get;
            set;
        }
        DataType DataType
        {
            get;
            set;
        }
        IPropertyInfo Property
        {
            get;
        }
        IPersistentEntityInfo Entity
        {
            get;
        }
    }
}
