/*
 * Tab strip placement, tagged with XStreamAlias tabPosition.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.TabView
{
    [XStreamAlias("tabPosition")]
    public enum TabPosition
    {
        Top,
        Bottom
    }
}
