/*
 * Describes one table column's storage type, size, nullability and default; BasicDataType has no
 * setter here, so callers cannot assign it.
 */
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    public interface IDataColumnInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        bool IsMultilingual { get; set; }
        bool IsNullable { get; set; }
        string DefaultValue { get; set; }
        int Length { get; set; }
        int Scale { get; set; }
        DbType DbType { get; set; }
        BasicDataType BasicDataType { get; }
    }
}
