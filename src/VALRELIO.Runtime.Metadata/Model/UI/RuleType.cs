/*
 * Whether a component rule validates or calculates.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum RuleType
    {
        validate,
        calc
    }
}
