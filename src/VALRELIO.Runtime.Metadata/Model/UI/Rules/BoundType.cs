/*
 * Inclusive and Exclusive are aliases, equal to Include and Exclude.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public enum BoundType
    {
        Include,
        Exclude,
        Ignore,
        Inclusive = Include,
        Exclusive = Exclude
    }
}
