/*
 * ColumnMapInfo holds one pair of column names, ColumnName and RefColumnName, used as an entry of
 * a foreign key's Columns list. Each name is checked by its own existence validator. Both setters
 * follow one pattern: when NotifyEnabled is true they capture the old value, store the new one,
 * then raise OnPropertyChanged with both; otherwise they only store.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;
namespace VALRELIO.Runtime.Metadata.Model.Table
{
    [XStreamAlias("columnMap")]
    [ColumnMapInfoValidator]
    public class ColumnMapInfo : AbstractMetadataObject,IColumnMapInfo
    {
        private String refColumnName;

        private String columnName;

        public ColumnMapInfo()
        {
        }

        [ForeignKeyRefColumnNameExistValidator]
        public String RefColumnName
        {
            get
            {
                return refColumnName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value is read before the assignment so the change event carries the
                    // value being replaced; reading it afterwards would report the new value
                    // twice.
                    var oldValue = this.RefColumnName;
                    this.refColumnName = value;
                    OnPropertyChanged("RefColumnName", oldValue,
                        this.refColumnName);
                }
                else
                {
                    this.refColumnName = value;
                }
            }
        }

        [ColumnNameExistValidator]
        public String ColumnName
        {
            get
            {
                return columnName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.ColumnName;
                    this.columnName = value;
                    OnPropertyChanged("ColumnName", oldValue,
                        this.columnName);
                }
                else
                {
                    this.columnName = value;
                }
            }
        }
    }
}
