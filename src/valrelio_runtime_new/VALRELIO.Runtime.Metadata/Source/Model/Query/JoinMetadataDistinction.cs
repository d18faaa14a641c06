/*
 * Declares six comparison operators for join conditions, from equality through less-or-equal.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public enum JoinOperator
    {
        Equal,
        NotEqual,
        GreatThan,
        GreatEqual,
        LessThan,
        LessEqual
    }
}
