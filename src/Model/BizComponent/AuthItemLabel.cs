/*
 * Kinds of authorization item; Read starts at 1, so no member equals zero.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public enum AuthItemLabel
    {
        Read=1,
        Create,
        Update,
        Delete,
        Execute,
        DataIndependent
    }
}
