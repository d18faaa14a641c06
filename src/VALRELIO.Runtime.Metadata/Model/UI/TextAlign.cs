/*
 * Text alignment keywords numbered from 1, tagged with XStreamAlias textAlign.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("textAlign")]
    public enum TextAlign
    {
        left = 1,
        right,
        center,
        justify
    }
}
