/*
 * Declares enumeration metadata: a get-only list of items, each carrying a string Value, an
 * IsComposite flag, and lookups of an item by its value or by its name.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Enums
{
    public interface IEnumInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        MetadataList<IEnumItemInfo> Items
        {
            get;
        }
        bool IsComposite
        {
            get;
            set;
        }
        /// <summary>
        /// Both lookups take strings, matching the string type of IEnumItemInfo.Value.
        /// </summary>
        IEnumItemInfo GetItemByValue(string value);
        IEnumItemInfo GetItemByName(string name);
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Enums
{
    public interface IEnumItemInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Value
        {
            get;
            set;
        }
    }
}
