/*
 * Three-way setting; the @ prefix lets true and false serve as member names.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum StateItemType
    {
        none,
        @true,
        @false
    }
}
