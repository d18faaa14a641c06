/*
 * A grouped section of an entity view with its form fields, layout, border and label settings, and
 * the edit mode applied to those fields.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IEntityCategoryInfo : IMetadataObject,IOwnerAware,IInheritSupport
    {
        MetadataList<FormFieldInfo> Fields { get; }
        EntityLayoutInfo Layout { get; set; }
        bool ShowBorder { get; set; }
        FontInfo LabelStyle { get; set; }
        LabelAlign LabelAlign { get; set; }
        bool HideLabels { get; set; }
        string LabelSeparator { get; set; }
        FieldEditMode EditMode { get; set; }
    }
}
