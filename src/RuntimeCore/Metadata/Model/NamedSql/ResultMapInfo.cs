/*
 * Declares a result map: a settable complex DataType, a get-only list of IResultInfo column
 * mappings, and a get-only RootMetadataObject reference.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    public interface IResultMapInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        DataType ComplexDataType
        {
            get;
            set;
        }
        MetadataList<IResultInfo> Results
        {
            get;
        }
        IRootMetadataObject RootMetadataObject
        {
            get;
        }
    }
}
