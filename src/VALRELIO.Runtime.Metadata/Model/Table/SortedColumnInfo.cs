/*
 * Names one column inside an index or primary key, with a sort direction and an order number.
 * GetColumnInfo resolves the name against the columns of the enclosing table. The other members
 * are plain values that raise OnPropertyChanged only while NotifyEnabled is true.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;

namespace VALRELIO.Runtime.Metadata.Model.Table
{
    [XStreamAlias("sortedColumn")]
    public class SortedColumnInfo : AbstractMetadataObject,ISortedColumnInfo
    {
        private String columnName;

        private bool isAsc;

        private int orderNo;

        public SortedColumnInfo()
        {
            // Sorting is ascending unless IsAsc is later set to false.
            this.isAsc = true;
        }

        [ColumnNameExistValidator]
        public string ColumnName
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

        /// <summary>
        /// Finds the column whose Name equals ColumnName using string.Equals, which is ordinal and
        /// case-sensitive, and returns null when no enclosing table is found. First throws
        /// InvalidOperationException when no column matches, including when ColumnName is null. A
        /// column with a null Name throws NullReferenceException during the search.
        /// </summary>
        public IDataColumnInfo GetColumnInfo()
        {
            var parent = this.GetParent<IDataTableInfo>();

            if (parent != null)
            {
                return parent.Columns.First(c=>c.Name.Equals(this.columnName));
            }
            return null;
        }

        public bool IsAsc
        {
            get
            {
                return isAsc;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.IsAsc;
                    this.isAsc = value;
                    OnPropertyChanged("IsAsc", oldValue,
                        this.isAsc);
                }
                else
                {
                    this.isAsc = value;
                }
            }
        }

        /// <summary>
        /// OrderNo starts at zero; any ordering rule is left to OrderNoValidator.
        /// </summary>
        [OrderNoValidator]
        public int OrderNo
        {
            get
            {
                return orderNo;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.OrderNo;
                    this.orderNo = value;
                    OnPropertyChanged("OrderNo", oldValue,
                        this.orderNo);
                }
                else
                {
                    this.orderNo = value;
                }
            }
        }
    }
}
