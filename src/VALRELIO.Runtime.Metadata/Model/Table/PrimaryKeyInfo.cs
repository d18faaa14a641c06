/*
 * Describes a table's primary key as a validated name plus a list of sorted columns created once
 * in the constructor. Unlike IndexInfo, the list has no NotNullOrEmptyValidator, so these
 * attributes do not reject an empty key.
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
    [XStreamAlias("primaryKey")]
    public class PrimaryKeyInfo : AbstractMetadataObject,IPrimaryKeyInfo
    {
        public PrimaryKeyInfo()
        {
            columns = new MetadataList<ISortedColumnInfo>(this, "columns");
        }

        private MetadataList<ISortedColumnInfo> columns;

        [MetadataListValidator]
        public MetadataList<ISortedColumnInfo> Columns
        {
            get
            {
                return columns;
            }
        }

        /// <summary>
        /// The value is stored through base.Name; these attributes only add validation, including
        /// PrimaryKeyNameStartsWithValidator.
        /// </summary>
        [NotNullOrEmptyValidator]
        [StringLengthValidator(30)]
        [PrimaryKeyNameStartsWithValidator]
        [IdentificationStringValidator]
        [IdentificationStringDBKeywordValidator]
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
    }
}
