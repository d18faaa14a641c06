/*
 * Toolbar placement, read through IToolbarCategoryInfo.Position.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("toolbarPosition")]
    public enum ToolbarPosition
    {
        Top,
        Bottom
    }
}
