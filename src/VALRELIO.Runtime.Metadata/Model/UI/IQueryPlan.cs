/*
 * A query over a data source named by DataSource and exposed read-only as DataSourceObject, with
 * filters, sort orders, and paging through CurrentPage and PageSize.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IQueryPlan : IMetadataObject, IOwnerAware, IInheritSupport
    {
        int CurrentPage { get; set; }
        int PageSize { get; set; }
        string DataSource { get; set; }
        IDataItem DataSourceObject { get; }
        MetadataList<IComponentFilterInfo> Filters { get; }
        MetadataList<IComponentOrderInfo> Orders { get; }
      
    }
}
