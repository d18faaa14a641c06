/*
 * Declares comparison, pattern and null-check operators for query conditions.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public enum Operator
    {
        Equal,
        NotEqual,
        GreatThan,
        GreatEqual,
        LessThan,
        LessEqual,
        Like,
        NotLike,
        /// <summary>
        /// The explicit values skip 8 to 11.
        /// </summary>
        IsNull=12,
        IsNotNull=13
    }
}
