/*
 * Direction of flow for laid-out elements: horizontal or vertical.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum LayoutStyle
    {
        HorizontalFlow,
        VerticalFlow
    }
}
