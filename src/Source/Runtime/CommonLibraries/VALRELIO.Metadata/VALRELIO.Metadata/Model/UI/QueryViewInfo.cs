/*
 * Describes a query view: an entity view that names a query plan and resolves it from its page.
 * The base constructor stamps the type as EntityView first, then this constructor overwrites it
 * with QueryView.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Utils;
using System;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("queryView")]
    public  class QueryViewInfo:EntityViewInfo, IQueryViewInfo
    {
        private string queryPlanName;
        public QueryViewInfo() {
            this.Type = ComponentType.QueryView;
        }

        public string QueryPlanName
        {
            get {
                return queryPlanName;
            }
            set {
                if (this.NotifyEnabled)
                {
                    string oldValue=this.queryPlanName;
                    this.queryPlanName = value;
                    this.OnPropertyChanged("QueryPlanName", oldValue, value);
                }
                else {

                    this.queryPlanName = value;
                }
            }
        }
        public IQueryPlan QueryPlan
        {
            get {

                // Resolved on every read, with no caching: it finds the enclosing page and returns
                // the first plan whose Name equals QueryPlanName. It returns null when there is no
                // enclosing page or no plan of that name.
                IPageInfo pageInfo = ((IOwnerAware)this).GetParent<IPageInfo>();
                if (pageInfo != null && pageInfo.QueryPlans.Any(q=>q.Name==queryPlanName))
                {
                    return pageInfo.QueryPlans.First(q => q.Name == queryPlanName);
                }
                else {

                    return null;
                }
            }
        }
        
    }
}
