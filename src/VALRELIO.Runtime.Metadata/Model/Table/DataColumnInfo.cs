/*
 * Describes a single table column: its name, storage type, length, scale, nullability, default
 * value and multilingual flag, with validators attached to most properties. Each setter stores the
 * value and, only while NotifyEnabled is true, raises OnPropertyChanged with the old and new
 * values. BasicDataType is not stored; it is derived from DbType on every read, so changing DbType
 * changes it with no separate event.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.Table
{
    [XStreamAlias("column")]
    public class DataColumnInfo : AbstractMetadataObject,IDataColumnInfo
    {
        private DbType dbType;
        private int length;
        private int scale;
        private bool isNulllable;
        private String defaultValue;
        private bool isMultilingual;

        /// <summary>
        /// Name is redeclared with new only to carry these validators; the value itself lives in
        /// the base class, so reads and writes through either declaration see the same string.
        /// </summary>
        [IdentificationStringValidator]
        [StringLengthValidator(30)]
        [IdentificationStringDBKeywordValidator]
        [NotNullOrEmptyValidator]
        [NameUpperValidator]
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

        public bool IsMultilingual
        {
            get
            {
                return isMultilingual;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value is captured before the field changes so listeners receive
                    // both; with notifications off the assignment happens silently and nothing is
                    // recorded.
                    var oldValue = this.IsMultilingual;
                    this.isMultilingual = value;
                    OnPropertyChanged("IsMultilingual", oldValue,
                        this.isMultilingual);
                }
                else
                {
                    this.isMultilingual = value;
                }
            }
        }

        /// <summary>
        /// IsNullable reads and writes the field spelled isNulllable; the event is raised under the
        /// name IsNullable.
        /// </summary>
        public bool IsNullable
        {
            get
            {
                return isNulllable;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.IsNullable;
                    this.isNulllable = value;
                    OnPropertyChanged("IsNullable", oldValue,
                        this.isNulllable);
                }
                else
                {
                    this.isNulllable = value;
                }
            }
        }

        /// <summary>
        /// DefaultValue is kept as raw text, with no parsing or type check against DbType here.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.DefaultValue;
                    this.defaultValue = value;
                    OnPropertyChanged("DefaultValue", oldValue,
                        this.defaultValue);
                }
                else
                {
                    this.defaultValue = value;
                }
            }
        }

        /// <summary>
        /// Length and Scale are plain ints with no range check in the setters; limits come only
        /// from ColumnLengthValidator and ColumnScaleValidator when validation runs.
        /// </summary>
        [ColumnLengthValidator]
        public int Length
        {
            get
            {
                return length;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Length;
                    this.length = value;
                    OnPropertyChanged("Length", oldValue,
                        this.length);
                }
                else
                {
                    this.length = value;
                }
            }
        }

        [ColumnScaleValidator]
        public int Scale
        {
            get
            {
                return scale;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Scale;
                    this.scale = value;
                    OnPropertyChanged("Scale", oldValue,
                        this.scale);
                }
                else
                {
                    this.scale = value;
                }
            }
        }

        [ColumnIsMultilingualValidator]
        public DbType DbType
        {
            get
            {
                return dbType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.DbType;
                    this.dbType = value;
                    OnPropertyChanged("DbType", oldValue,
                        this.dbType);
                }
                else
                {
                    this.dbType = value;
                }
            }
        }

        /// <summary>
        /// Maps the storage type onto a coarser category on each read. For example, DbType.VarChar
        /// and DbType.NVarChar both give String, NClob and Clob both give StringClob, and Number
        /// gives Decimal.
        /// </summary>
        public BasicDataType BasicDataType
        {
            get
            {
                switch (dbType)
                {
                    case DbType.Boolean:
                        return BasicDataType.Boolean;
                    case DbType.Char:
                        return BasicDataType.Char;
                    case DbType.DateTime:
                        return BasicDataType.DateTime;
                    case DbType.Number:
                        return BasicDataType.Decimal;
                    case DbType.VarBinary:
                        return BasicDataType.Binary;
                    case DbType.VarChar:
                    case DbType.NVarChar:
                        return BasicDataType.String;
                    case DbType.NClob:
                    case DbType.Clob:
                        return BasicDataType.StringClob;
                    case DbType.Blob:
                        return BasicDataType.BinaryBlob;
                    // Any DbType value not listed above, including an integer cast to DbType that
                    // matches no member, throws NotSupportedException, so callers reading
                    // BasicDataType for such a column must expect it.
                    default:
                        throw new NotSupportedException();
                }
            }
        }
    }
}
