/*
 * Resource file kind, script or style, tagged with XStreamAlias resourceFileMode.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("resourceFileMode")]
    public enum ResourceFileMode
    {
        Script, Style
    }
}
