/*
 * Index over sorted columns, flagged as clustered, unique, both or neither.
 */
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    public interface IIndexInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<ISortedColumnInfo> Columns { get; }
        bool IsClustered { get; set; }
        bool IsUniqued { get; set; }
    }
}
