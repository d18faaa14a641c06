/*
 * Font weight keywords starting at 1, so an unset value of 0 names no member.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("fontWeight")]
    public enum FontWeight
    {
        normal =1,
        bold,
        bolder,
        lighter
    }
}
