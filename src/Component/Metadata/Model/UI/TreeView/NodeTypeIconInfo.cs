/*
 * Container for node icon mappings, serialized as "nodeTypeIcon", whose NodeIconItem list is
 * created on first access and owned by this object under the member name "Items".
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI.TreeView
{
    [XStreamAlias("nodeTypeIcon")]
    public class NodeTypeIconInfo : ValueChangeNotifier
    {
        private MetadataList<NodeIconItem> items;

        public MetadataList<NodeIconItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<NodeIconItem>(this, "Items");
                }
                return items;
            }
        }
    }
}
