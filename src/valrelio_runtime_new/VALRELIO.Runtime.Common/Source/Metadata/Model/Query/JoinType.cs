/*
 * Declares the three join kinds that query metadata supports: inner, left and right.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public enum JoinType
    {
        InnerJoin,
        LeftJoin,
        RightJoin
    }
}
