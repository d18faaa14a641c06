/*
 * Numeric kind used by number range rules.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public enum NumberType
    {
        Integer,
        Long,
        Double,
        Decimal
    }
}
