/*
 * Where field labels sit, used by IEntityCategoryInfo.LabelAlign.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("labelAlign")]
    public enum LabelAlign
    {
        Left,
        Right,
        Top
    }
}
