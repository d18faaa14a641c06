/*
 * An entity view that uses a query plan chosen by name.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IQueryViewInfo : IEntityViewInfo
    {
        string QueryPlanName { get; set; }
        IQueryPlan QueryPlan { get; }
    }
}
