/*
 * Component property, looked up by IBaseComponent.GetProperty, holding untyped Value and
 * DefaultValue objects.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IComponentPropertyInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        object Value { get; set; }
        object DefaultValue { get; set; }
    }
}
