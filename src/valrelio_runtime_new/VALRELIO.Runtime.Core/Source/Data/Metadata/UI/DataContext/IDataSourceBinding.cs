/*
 * Pairs a settable data source name with a read-only IDataItem object.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.DataContext
{
    public interface IDataSourceBinding
    {
        string DataSource { get; set; }
        IDataItem DataSourceObject { get; }
    }
}
