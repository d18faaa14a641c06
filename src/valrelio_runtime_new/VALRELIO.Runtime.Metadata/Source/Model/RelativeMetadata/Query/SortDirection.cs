/*
 * Declares ascending and descending sort order for query results.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public enum SortDirection
    {
        Asc,
        Desc
    }
}
