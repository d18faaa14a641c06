/*
 * Root metadata object for a table, aggregating its columns, primary key, indexes and foreign
 * keys, plus a settable DbTableName string.
 */
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    public interface IDataTableInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        IPrimaryKeyInfo PrimaryKey { get; set; }
        MetadataList<IIndexInfo> Indexes { get; }
        MetadataList<IForeignKeyInfo> ForeignKeys { get; }
        MetadataList<IDataColumnInfo> Columns { get; }
       
        string DbTableName { get; set; }
    }
}
