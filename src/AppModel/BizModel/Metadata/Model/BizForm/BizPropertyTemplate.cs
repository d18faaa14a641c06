/*
 * Declares a root metadata object that carries one get-only IBizDataTypeInfo, the type-settings
 * interface that mirrors a business property's settings.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
using VALRELIO.Runtime.Metadata.Model.Table;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizPropertyTemplateInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        IBizDataTypeInfo BizDataTypeInfo
        {
            get;
        }
    }
}
