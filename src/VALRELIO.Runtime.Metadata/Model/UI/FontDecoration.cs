/*
 * Text decoration keywords numbered from 1, so a default value of 0 matches no member.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("fontDecoration")]
    public enum FontDecoration
    {
        none =1,
        underline,
        blink,
        overline,
        line_through
    }
}
