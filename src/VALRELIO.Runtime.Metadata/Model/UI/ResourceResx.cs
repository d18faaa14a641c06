/*
 * Models a resource list that owns ResourceResxItem entries, each carrying a full resource name
 * plus alias and description multilingual fields; setters raise change events only while
 * notification is on.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("resourceResx")]
    public class ResourceResx : ValueChangeNotifier
    {
        private MetadataList<ResourceResxItem> items;

        public MetadataList<ResourceResxItem> Items
        {
            get
            {
                // Built on first read with this object as owner and "Items" as member name, so the
                // field stays null until someone asks for it.
                if (items == null)
                {
                    items = new MetadataList<ResourceResxItem>(this, "Items");
                }
                return items;
            }
        }
    }

    [XStreamAlias("resourceResxItem")]
    public class ResourceResxItem : AbstractMetadataObject
    {
        public ResourceResxItem()
            : base()
        {
            Alias = new MultilingualField();
            Description = new MultilingualField();
        }

        private string resourceFullName;
        public string ResourceFullName
        {
            get { return resourceFullName; }
            set
            {
                // The old value is taken before the write so the event carries both values; with
                // notification off the value is stored silently.
                if (NotifyEnabled)
                {
                    var old = ResourceFullName;
                    resourceFullName = value;
                    OnPropertyChanged("ResourceFullName", old, value);
                }
                else resourceFullName = value;
            }
        }
    }
}
