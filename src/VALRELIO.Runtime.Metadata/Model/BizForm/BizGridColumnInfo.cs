/*
 * Wraps a UI grid column so business-form code reads and writes it through one notifying object.
 * Every property getter and setter goes straight to the wrapped column. Setters other than Text
 * capture the old value, write through, and raise a property change when NotifyEnabled is set.
 * Edits made inside the column's multilingual alias are relayed: the constructor subscribes to the
 * alias's MapChanged, and the handler turns them into a Text change plus a forwarded map change
 * for this object's own listeners.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表格列：包装UI表格列（IGridColumnInfo）
    /// </summary>
    public class BizGridColumnInfo : ValueChangeNotifier, IBizGridColumnInfo
    {
        /// <summary>
        /// Set only by the constructor and may be null; every property except TargetGridColumn then
        /// throws NullReferenceException.
        /// </summary>
        private IGridColumnInfo targetGridColumn;
        public IGridColumnInfo TargetGridColumn
        {
            get
            {
                return targetGridColumn;
            }
        }
        public BizGridColumnInfo(IGridColumnInfo targetGridColumn)
        {
            this.targetGridColumn = targetGridColumn;

            // Removing the handler before adding it keeps one subscription per wrapper. The
            // subscription is bound to the alias object present at construction.
            if (targetGridColumn != null && targetGridColumn.Alias != null)
            {
                (targetGridColumn.Alias as IValueChangeNotifier).MapChanged -= BizGridColumnInfoAlias_MapChanged;
                (targetGridColumn.Alias as IValueChangeNotifier).MapChanged += BizGridColumnInfoAlias_MapChanged;
            }
        }

        /// <summary>
        /// sender is the alias map that changed. A Text change is raised only while it is still the
        /// column's current alias, with null as the old value because the alias changed in place.
        /// The map change is forwarded in every case.
        /// </summary>
        void BizGridColumnInfoAlias_MapChanged(object sender, MapChangedEventArgs e)
        {
            if (sender == this.Text)
            {
                this.OnPropertyChanged("Text", null, this.Text);
            }

            this.FireMapChanged(sender, e);
        }

        #region IBizGridColumnInfo 成员

        public string Name
        {
            get
            {
                return targetGridColumn.Name;
            }
            set
            {
                // Every notifying setter follows this order: read the old value from the column,
                // write, then notify if NotifyEnabled. The event fires even when the new value
                // equals the old one.
                var oldValue = targetGridColumn.Name;
                targetGridColumn.Name = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Name", oldValue, value);
                }
            }
        }

        public IMultilingualField Text
        {
            get
            {
                return targetGridColumn.Alias;
            }
            set
            {
                // Replacing the alias raises no property change and leaves the MapChanged
                // subscription on the alias seen at construction.
                targetGridColumn.Alias = value;
            }
        }

        /// <summary>
        /// 绑定路径（列的数据路径Path）
        /// </summary>
        public string BindingPath
        {
            get
            {
                // BindingPath is the business name for the column's Path; the event is raised as
                // "BindingPath", not "Path".
                return targetGridColumn.Path;
            }
            set
            {
                var oldValue = targetGridColumn.Path;
                targetGridColumn.Path = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("BindingPath", oldValue, value);
                }
            }
        }

        public AlignType Align
        {
            get
            {
                return targetGridColumn.Align;
            }
            set
            {
                var oldValue = targetGridColumn.Align;
                targetGridColumn.Align = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Align", oldValue, value);
                }
            }
        }

        public int Width
        {
            get
            {
                return targetGridColumn.Width;
            }
            set
            {
                var oldValue = targetGridColumn.Width;
                targetGridColumn.Width = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Width", oldValue, value);
                }
            }
        }

        public int Order
        {
            get
            {
                return targetGridColumn.Order;
            }
            set
            {
                var oldValue = targetGridColumn.Order;
                targetGridColumn.Order = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Order", oldValue, value);
                }
            }
        }

        public bool ReadOnly
        {
            get
            {
                return targetGridColumn.ReadOnly;
            }
            set
            {
                var oldValue = targetGridColumn.ReadOnly;
                targetGridColumn.ReadOnly = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("ReadOnly", oldValue, value);
                }
            }
        }

        public bool Locked
        {
            get
            {
                return targetGridColumn.Locked;
            }
            set
            {
                var oldValue = targetGridColumn.Locked;
                targetGridColumn.Locked = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Locked", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 列编辑器
        /// </summary>
        public IBaseField Editor
        {
            get
            {
                return targetGridColumn.Editor;
            }
            set
            {
                var oldValue = targetGridColumn.Editor;
                // Listeners receive the previous and the new editor objects, compared by nothing,
                // so assigning the same editor still notifies.
                targetGridColumn.Editor = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Editor", oldValue, value);
                }
            }
        }

        public GridColumnType ColumnType
        {
            get
            {
                return targetGridColumn.ColumnType;
            }
            set
            {
                var oldValue = targetGridColumn.ColumnType;
                targetGridColumn.ColumnType = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("ColumnType", oldValue, value);
                }
            }
        }
        #endregion
    }
}
