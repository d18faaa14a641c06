/*
 * Declares And, Or and Not for combining query conditions.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public enum LogicOperator
    {
        And,
        Or,
        Not
    }
}
