/*
 * Anything with an integer Order, such as a form field.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IOrderComponent
    {
        int Order { get; set; }
    }
}
