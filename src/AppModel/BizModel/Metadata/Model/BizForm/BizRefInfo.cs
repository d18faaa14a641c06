/*
 * Describes a business reference to another entity and to a lookup page. Each target is given as a
 * settable full name and is also exposed as a get-only object, RefEntity and RefPageInfo.
 * RefPageConfig holds the page's mappings and size, IsLinkProperty and DisplayPropName are
 * settable, and RefFields lists the referenced fields.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.UI;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizRefInfo : IOwnerAware
    {
        string RefEntityFullName
        {
            get;
            set;
        }
        IPersistentEntityInfo RefEntity
        {
            get;
        }
        string RefPageFullName
        {
            get;
            set;
        }
        IPageInfo RefPageInfo
        {
            get;
        }
        IRefPageConfig RefPageConfig
        {
            get;
        }
        bool IsLinkProperty
        {
            get;
            set;
        }
        string DisplayPropName
        {
            get;
            set;
        }
        NoKeyNotifierList<IRefFieldInfo> RefFields
        {
            get;
        }
    }
}
