/*
 * Describes a data source with a DataType, an AutoLoad flag, a list of field descriptions and a
 * list of nested data items. The constructor builds both lists with this object as owner and
 * creates the initial DataType. The DataType setter reports each replacement to the owner-aware
 * hook before any change notification.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("dataSource")]
    public class DataItem : AbstractMetadataObject, IDataItem
    {
        private DataType dataType;
        private bool autoLoad;
        private MetadataList<IDataFieldInfo> fields;
        private MetadataList<IDataItem> items;
        public DataItem()
        {
            this.autoLoad = false;
            // The lists are registered under the lower-case names "fields" and "items".
            this.fields = new MetadataList<IDataFieldInfo>(this, "fields");
            this.items = new MetadataList<IDataItem>(this, "items");
            this.dataType = new DataType();
            OnOwnerAwareFieldChanged(null, dataType, "DataType");
        }


        public DataType DataType
        {
            get
            {
                return this.dataType;
            }
            set
            {
                DataType old = this.dataType;
                this.dataType = value;
                OnOwnerAwareFieldChanged(old, value, "DataType");
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("DataType", old, value);
                }
            }
        }

        public bool AutoLoad
        {
            get
            {
                return this.autoLoad;
            }
            // AutoLoad is assigned without any property-change notification, unlike DataType.
            set
            {
                this.autoLoad = value;
            }
        }
        public MetadataList<IDataFieldInfo> Fields
        {
            get
            {
                return this.fields;
            }
        }
        public MetadataList<IDataItem> Items
        {
            get
            {
                return this.items;
            }
        }
    }
}
