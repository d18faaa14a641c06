/*
 * Describes a query plan: its ordering and filter lists, paging values that start at page 1 with
 * 25 rows, and the name of a data source. DataSourceObject resolves that name against the
 * enclosing page's data context. The orders and filters lists are created in the constructor with
 * the plan as owner and have no setters, so they are never null and cannot be swapped out. Scalar
 * setters report old and new values through OnPropertyChanged only while NotifyEnabled is true.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("queryPlan")]
    public  class QueryPlan : AbstractMetadataObject, IQueryPlan
    {
        private MetadataList<IComponentOrderInfo> orders;
        private MetadataList<IComponentFilterInfo> filters;
        /// <summary>
        /// There are no range checks: zero or negative page numbers and page sizes are stored as
        /// given.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 25;
        private string dataSource;

        public QueryPlan()
        {
            orders = new MetadataList<IComponentOrderInfo>(this,"orders");
            filters = new MetadataList<IComponentFilterInfo>(this, "filters");
        }
        public int CurrentPage
        {
            get { return this.currentPage; }
            set {
                if (this.NotifyEnabled)
                {
                    int oldVal = this.currentPage;
                    this.currentPage = value;
                    this.OnPropertyChanged("CurrentPage", oldVal, value);
                }
                else
                {

                    this.currentPage = value;
                }
            }
        }

        public int PageSize
        {
            get { return this.pageSize; }
            set {
                if (NotifyEnabled)
                {
                    int oldVal = this.PageSize;
                    this.pageSize = value;

                    this.OnPropertyChanged("PageSize", oldVal, value);
                }
                else {
                    this.pageSize = value;
                }
            }
        }

        public string DataSource
        {
            get { return this.dataSource; }
            set {
                if (NotifyEnabled)
                {
                    string oldValue = this.DataSource;
                    this.dataSource = value;
                    OnPropertyChanged("DataSource", oldValue, value);
                }
                else {

                    this.dataSource = value;
                }
            }
        }

        public IDataItem DataSourceObject
        {
            get {

                // A null or empty name returns null without looking for a page.
                if (string.IsNullOrEmpty(this.dataSource))
                {
                    return null;
                }
                else {

                    IPageInfo pageInfo = ((IOwnerAware)this).GetParent<IPageInfo>();
                    if (pageInfo == null)
                    {
                        return null;
                    }
                    else {

                        MetadataList<IDataItem> items = pageInfo.DataContext;
                        // The name is a dotted path walked one level per segment. For
                        // "order.lines", the loop finds "order" in the page's DataContext,
                        // switches to that item's Items, then finds "lines" there and returns it.
                        string[] itemNames = dataSource.Split('.');
                        IDataItem dataItem = null;
                        for (int i = 0; i < itemNames.Length; i++)
                        {
                            // dataItem is reset for each segment, so the result is the match for
                            // the last segment, searched in the list reached so far, and it is
                            // null if that segment has no match. A segment that misses leaves
                            // items unchanged.
                            dataItem = null;
                            foreach (IDataItem item in items) {

                                if (item.Name == itemNames[i])
                                {
                                    dataItem = item;
                                    items = item.Items;
                                    break;
                                }
                            }
                        }
                        return dataItem;
                    }
                }
            }
        }

        public MetadataList<IComponentOrderInfo> Orders
        {
            get {
                return orders;
            }
        }

        public MetadataList<IComponentFilterInfo> Filters
        {
            get
            {
                return filters;
            }
        }
    }
}
