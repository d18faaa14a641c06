/*
 * Declares a package item named by a settable FullName, and a root packages object whose
 * MultilangualFields list holds those items.
 */
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Packages
{
    public interface IPackageItemInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string FullName
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Packages
{
    public interface IPackagesInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        NoKeyNotifierList<IPackageItemInfo> MultilangualFields
        {
            get;
        }
    }
}
