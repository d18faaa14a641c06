/*
 * Models a database table as a root metadata object: the Name used in metadata, the physical
 * DbTableName, a primary key, and lists of columns, indexes and foreign keys. The three lists are
 * created once in the constructor and exposed without setters, so callers edit their contents
 * rather than replace them. PrimaryKey is the one replaceable child object; its setter stores it
 * and calls OnOwnerAwareFieldChanged whether or not notification is on. ObjectType is fixed to
 * RootObjectType.Table.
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
    [XStreamAliasAttribute("table")]
    [RootMetadataObject("table", RootObjectType.Table)]
    [TableInfoValidator]
    public class DataTableInfo : AbstractRootMetadataObject, IDataTableInfo
    {
        /// <summary>
        /// Each list is created with this table and the name it is stored under; the getters never
        /// recreate them, so they are not null after construction.
        /// </summary>
        public DataTableInfo()
        {
            indexes = new MetadataList<IIndexInfo>(this, "indexes");
            foreignKeys = new MetadataList<IForeignKeyInfo>(this, "foreignKeys");
            columns = new MetadataList<IDataColumnInfo>(this, "columns");

        }

        [StringLengthValidator(30)]
        [IdentificationStringDBKeywordValidator]
        [NotNullOrEmptyValidator]
        [IdentificationStringValidator]
        [MetadataRootObjectNameValidator(RootObjectType.Table)]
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

        private MetadataList<IDataColumnInfo> columns;

        private String dbTableName;

        private MetadataList<IForeignKeyInfo> foreignKeys;

        private MetadataList<IIndexInfo> indexes;

        private PrimaryKeyInfo primaryKey;

        [ObjectValidator]
        public IPrimaryKeyInfo PrimaryKey
        {
            get
            {
                return primaryKey;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.PrimaryKey;
                    // The value is cast to PrimaryKeyInfo, so assigning any other IPrimaryKeyInfo
                    // implementation throws InvalidCastException; null passes the cast.
                    this.primaryKey = (PrimaryKeyInfo)value;
                    // Owner bookkeeping runs in both branches so it does not depend on
                    // NotifyEnabled; only the property change event is skipped when notification
                    // is off.
                    this.OnOwnerAwareFieldChanged(primaryKey, value, "primaryKey");
                    OnPropertyChanged("PrimaryKey", oldValue,
                        value);
                }
                else
                {
                    this.primaryKey = (PrimaryKeyInfo)value;
                    this.OnOwnerAwareFieldChanged(primaryKey, value, "primaryKey");
                }
            }
        }

        [MetadataListValidator]
        public MetadataList<IIndexInfo> Indexes
        {
            get
            {
                return indexes;
            }
        }

        [MetadataListValidator]
        public MetadataList<IForeignKeyInfo> ForeignKeys
        {
            get
            {
                return foreignKeys;
            }
        }

        [MetadataListValidator]
        public MetadataList<IDataColumnInfo> Columns
        {
            get
            {
                return columns;
            }
        }

        public override RootObjectType ObjectType
        {
            get
            {
                return RootObjectType.Table;
            }
        }

        /// <summary>
        /// DbTableName is validated separately from Name, with NameUpperValidator, which Name does
        /// not carry.
        /// </summary>
        [IdentificationStringValidator]
        [NotNullOrEmptyValidator]
        [IdentificationStringDBKeywordValidator]
        [NameUpperValidator]
        public string DbTableName
        {
            get
            {
                return dbTableName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.DbTableName;
                    this.dbTableName = value;
                    OnPropertyChanged("DbTableName", oldValue,
                        this.dbTableName);
                }
                else
                {
                    this.dbTableName = value;
                }
            }
        }
    }
}
