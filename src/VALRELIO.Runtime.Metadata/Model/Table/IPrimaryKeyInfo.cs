/*
 * Primary key made of sorted columns, the same column type indexes use.
 */
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    public interface IPrimaryKeyInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<ISortedColumnInfo> Columns { get; }
    }
}
