/*
 * Declares a dictionary item whose Children list holds the same item type, so items form a tree of
 * any depth.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.DataDict
{
    public interface IDataDictItemInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        MetadataList<IDataDictItemInfo> Children
        {
            get;
        }
    }
}
