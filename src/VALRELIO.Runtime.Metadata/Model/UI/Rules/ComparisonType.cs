/*
 * Operator used when comparing one property with another.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public enum ComparisonType
    {
        Equal,
        NotEqual,
        GreatThan,
        GreatEqual,
        LessThan,
        LessEqual
    }
}
