/*
 * Resource inclusion kind, script or style, tagged with XStreamAlias resourceIncludeMode.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("resourceIncludeMode")]
    public enum IncludeMode
    {
        Script, 
        Style
    }
}
