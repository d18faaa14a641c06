/*
 * Declares a root data dictionary with a settable Category string and a get-only Items list of
 * IDataDictItemInfo, whose own Children lists let the items nest.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.DataDict
{
    public interface IDataDictInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        MetadataList<IDataDictItemInfo> Items
        {
            get;
        }
        string Category
        {
            get;
            set;
        }
    }
}
