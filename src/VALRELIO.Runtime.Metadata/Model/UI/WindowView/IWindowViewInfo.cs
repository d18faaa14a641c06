/*
 * A view that refers to another view through a string name.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.WindowView
{
    public interface IWindowViewInfo : IBaseView
    {
        string ViewName { get; set; }
    }
}
