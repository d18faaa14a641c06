/*
 * A view laying out nested views through a LayoutInfo.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.WindowView
{
    public interface IContainerViewInfo : IBaseView
    {
        LayoutInfo Layout { get; }
        MetadataList<IBaseView> Views { get; }
    }
}
