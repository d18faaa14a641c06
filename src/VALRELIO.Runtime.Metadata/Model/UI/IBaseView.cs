/*
 * A component that also owns a list of toolbar categories.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IBaseView : IBaseComponent, IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<IToolbarCategoryInfo> Toolbar { get; }

    }
}
