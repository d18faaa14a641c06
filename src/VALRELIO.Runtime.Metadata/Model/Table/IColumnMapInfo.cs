/*
 * Pairs a local column with a referenced column inside a foreign key.
 */
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    public interface IColumnMapInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string RefColumnName { get; set; }
        string ColumnName { get; set; }
    }
}
