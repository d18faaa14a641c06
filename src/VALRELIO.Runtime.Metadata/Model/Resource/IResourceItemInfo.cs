/*
 * One resource entry: a multilingual value plus two flags marking whether the server or the client
 * uses it.
 */
namespace VALRELIO.Runtime.Metadata.Model.Resource
{
    public interface IResourceItemInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        MultilingualField Value { get; set; }
        bool UsedInServer { get; set; }
        bool UsedInClient { get; set; }
    }
}
