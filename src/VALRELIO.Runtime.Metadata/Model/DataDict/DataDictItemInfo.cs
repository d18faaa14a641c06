/*
 * A single data dictionary entry that can hold nested entries, forming a tree serialized under the
 * dataDictItem element.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.DataDict
{
    [XStreamAlias("dataDictItem")]
    public class DataDictItemInfo : AbstractMetadataObject, IDataDictItemInfo
    {
        private MetadataList<IDataDictItemInfo> children;
        public DataDictItemInfo()
            : base()
        {
            // The children list is created once in the constructor and has no setter, so nested
            // entries are added to this same instance.
            children = new MetadataList<IDataDictItemInfo>(this, "children");
        }

        /// <summary>
        /// Name is redeclared with new only to attach validators: the name must be non-empty and at
        /// most 50 characters. Reads and writes still go to the base Name.
        /// </summary>
        [StringLengthValidator(50)]
        [NotNullOrEmptyValidator]
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public MetadataList<IDataDictItemInfo> Children
        {
            get
            {
                return children;
            }
        }
    }
}
