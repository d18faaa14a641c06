/*
 * Root metadata object for a data dictionary, serialized under the dataDict element and registered
 * as the DataDict root type. It holds a list of dictionary items and a category string. Category
 * changes raise a property change when notifications are enabled.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.DataDict
{
    [XStreamAlias("dataDict")]
    [RootMetadataObject("dataDict", RootObjectType.DataDict)]
    public class DataDictInfo : AbstractRootMetadataObject, IDataDictInfo
    {
        private MetadataList<IDataDictItemInfo> items;
        public DataDictInfo()
            : base()
        {
            // The item list is created once, here in the constructor, and there is no setter, so
            // the list instance never changes for the object's lifetime. It is given this object
            // and the name "items" as arguments.
            items = new MetadataList<IDataDictItemInfo>(this, "items");
        }

        /// <summary>
        /// The list validator is applied to the whole items collection.
        /// </summary>
        [MetadataListValidator]
        public MetadataList<IDataDictItemInfo> Items
        {
            get
            {
                return items;
            }
        }

        private string category;
        public string Category
        {
            get
            {
                return category;
            }
            set
            {
                var oldValue = category;
                category = value;
                if (NotifyEnabled)
                {
                    this.OnPropertyChanged("Category", oldValue, value);
                }
            }
        }

        /// <summary>
        /// This returns the same DataDict type that the RootMetadataObject attribute registers.
        /// </summary>
        public override RootObjectType ObjectType
        {
            get
            {
                return RootObjectType.DataDict;
            }
        }
    }
}
