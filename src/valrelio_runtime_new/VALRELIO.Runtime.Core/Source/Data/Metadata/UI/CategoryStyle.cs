/*
 * Declares the two category layouts: a tab panel or a flow panel.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum CategoryStyle
    {
        TabPanel,
        FlowPanel
    }
}
