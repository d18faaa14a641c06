/*
 * Edit mode for an entity category's fields, tagged with XStreamAlias fieldEditMode.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("fieldEditMode")]
    public enum FieldEditMode
    {
        Unknown,
        Normal,
        Static
    }
}
