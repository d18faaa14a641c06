/*
 * Names a column with its sort direction and an OrderNo, used by primary keys and indexes.
 */
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    public interface ISortedColumnInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        bool IsAsc { get; set; }
        string ColumnName { get; set; }
        int OrderNo { get; set; }
    }
}
