/*
 * Root metadata object for a set of resources, exposing its entries as a metadata list.
 */
namespace VALRELIO.Runtime.Metadata.Model.Resource
{
    public interface IResourceInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        MetadataList<IResourceItemInfo> Items { get; }
    }
}
