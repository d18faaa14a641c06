/*
 * Describes a foreign key: its validated name, the table it refers to by MasterTableName, and a
 * list of column pairs. MasterTable turns the stored name into a table object by asking the engine
 * of the table that contains this key.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.Table
{
    [XStreamAlias("foreignKey")]
    public class ForeignKeyInfo : AbstractMetadataObject,IForeignKeyInfo
    {
        public ForeignKeyInfo()
        {
            columns = new MetadataList<IColumnMapInfo>(this, "columns");
        }

        [StringLengthValidator(30)]
        [IdentificationStringDBKeywordValidator]
        [ForeignKeyNameStartsWithValidator]
        [IdentificationStringValidator]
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

        private MetadataList<IColumnMapInfo> columns;

        private String masterTableName;

        /// <summary>
        /// Excluded from serialization by XStreamOmitField; only MasterTableName is written.
        /// </summary>
        [XStreamOmitField]
        private IDataTableInfo _masterTable;

        [MetadataListValidator]
        public MetadataList<IColumnMapInfo> Columns
        {
            get
            {
                return columns;
            }
        }

        [ForeignKeyMasterTableNameExistValidator]
        [NotNullOrEmptyValidator]
        public string MasterTableName
        {
            get
            {
                return masterTableName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.MasterTableName;
                    this.masterTableName = value;
                    // The held table reference is cleared on every name change so MasterTable
                    // cannot return a table that no longer matches the name.
                    this._masterTable = null;
                    OnPropertyChanged("MasterTableName", oldValue,
                        this.masterTableName);
                }
                else
                {
                    this.masterTableName = value;
                    this._masterTable = null;
                }
            }
        }

        /// <summary>
        /// Resolution order: a non-null held reference is returned first. A null or empty name
        /// gives null. Otherwise the name is looked up through the parent table's engine, and a
        /// missing engine gives null.
        /// </summary>
        public IDataTableInfo MasterTable
        {
            get
            {
                if (this._masterTable != null)
                {
                    return this._masterTable;
                }
                if (String.IsNullOrEmpty(this.masterTableName))
                {
                    return null;
                }
                // The lookup needs this key to sit inside an IDataTableInfo, since the engine is
                // taken from that parent.
                var engine = this.GetParent<IDataTableInfo>().Engine;

                if (engine != null)
                    return engine.GetObject<IDataTableInfo>(this.masterTableName);
                else
                    return null;
            }
        }
    }
}
