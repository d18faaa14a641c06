/*
 * Foreign key as a list of column maps to a master table, named by MasterTableName and exposed
 * read-only as MasterTable.
 */
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    public interface IForeignKeyInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<IColumnMapInfo> Columns { get; }
        string MasterTableName { get; set; }
        IDataTableInfo MasterTable { get; }
    }
}
