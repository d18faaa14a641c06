/*
 * Node of a page's data context tree: each item has its own fields and may nest child data items.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IDataItem : IMetadataObject, IOwnerAware, IInheritSupport
    {
         DataType DataType { get; set; }

        bool AutoLoad { get; set; }

        MetadataList<IDataItem> Items { get; }

        MetadataList<IDataFieldInfo> Fields { get; }


    }
}
