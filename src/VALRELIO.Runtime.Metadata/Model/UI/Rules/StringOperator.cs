/*
 * String comparison used by string constraint rules.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public enum StringOperator
    {
        StartWith,
        EndWith,
        Contains,
        Equal,
        NotEqual
    }
}
