/*
 * Describes a table index: a validated name, an ordered list of sorted columns, and clustered and
 * unique flags. The column list is created in the constructor and never replaced. The flag setters
 * store their value and raise OnPropertyChanged with the old and new value only while
 * NotifyEnabled is true.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.Table
{
    [XStreamAlias("index")]
    public class IndexInfo : AbstractMetadataObject,IIndexInfo
    {

        /// <summary>
        /// The list is created with this index and the name "columns"; the property has no setter,
        /// so the instance is fixed for the object's lifetime.
        /// </summary>
        public IndexInfo()
        {
            columns = new MetadataList<ISortedColumnInfo>(this, "columns");
        }

        [IndexNameStartsWithValidator]
        [NotNullOrEmptyValidator]
        [IdentificationStringValidator]
        [IdentificationStringDBKeywordValidator]
        [StringLengthValidator(30)]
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

        private MetadataList<ISortedColumnInfo> columns;

        private bool isClustered;

        private bool isUniqued;

        /// <summary>
        /// Besides per-item validation, the list itself carries NotNullOrEmptyValidator, so an
        /// index with no columns fails validation; PrimaryKeyInfo's list lacks that check.
        /// </summary>
        [MetadataListValidator]
        [NotNullOrEmptyValidator]
        public MetadataList<ISortedColumnInfo> Columns
        {
            get
            {
                return columns;
            }
        }

        /// <summary>
        /// IsClustered and IsUniqued both start as false, the field default, until set.
        /// </summary>
        public bool IsClustered
        {
            get
            {
                return isClustered;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.IsClustered;
                    this.isClustered = value;
                    OnPropertyChanged("IsClustered", oldValue,
                        this.isClustered);
                }
                else
                {
                    this.isClustered = value;
                }
            }
        }

        public bool IsUniqued
        {
            get
            {
                return isUniqued;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.IsUniqued;
                    this.isUniqued = value;
                    OnPropertyChanged("IsUniqued", oldValue,
                        this.isUniqued);
                }
                else
                {
                    this.isUniqued = value;
                }
            }
        }

    }
}
