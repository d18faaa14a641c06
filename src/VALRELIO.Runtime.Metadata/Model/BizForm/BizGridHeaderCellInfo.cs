/*
 * Wraps a UI grid header cell in the same way as the grid column wrapper. RowSpan and ColSpan
 * write through to the cell and notify when NotifyEnabled is set, while Text writes through
 * without notifying. Edits inside the cell's multilingual Text are relayed from its MapChanged to
 * this object's listeners.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表格表头单元格：包装UI表格的表头列（HeaderColumnInfo）
    /// </summary>
    public class BizGridHeaderCellInfo : ValueChangeNotifier, IBizGridHeaderCellInfo
    {
        private HeaderColumnInfo targetHeaderCell;
        public HeaderColumnInfo TargetHeaderCell
        {
            get
            {
                return targetHeaderCell;
            }
        }
        public BizGridHeaderCellInfo(HeaderColumnInfo targetHeaderCell)
        {
            this.targetHeaderCell = targetHeaderCell;

            // Remove-then-add prevents a double subscription; only the text object present at
            // construction is watched.
            if (targetHeaderCell != null && targetHeaderCell.Text != null)
            {
                (targetHeaderCell.Text as IValueChangeNotifier).MapChanged -= BizGridHeaderCellInfoText_MapChanged;
                (targetHeaderCell.Text as IValueChangeNotifier).MapChanged += BizGridHeaderCellInfoText_MapChanged;
            }
        }

        void BizGridHeaderCellInfoText_MapChanged(object sender, MapChangedEventArgs e)
        {
            // ReferenceEquals checks that the changed map is still the cell's current Text; only
            // then is a Text change raised, with null as the old value since the text changed in
            // place.
            if (object.ReferenceEquals(sender, this.Text))
            {
                this.OnPropertyChanged("Text", null, this.Text);
            }

            this.FireMapChanged(sender, e);
        }

        #region IBizGridHeaderCellInfo 成员

        public MultilingualField Text
        {
            get
            {
                return targetHeaderCell.Text;
            }
            set
            {
                // Assigning a new text raises no property change and doesn't move the
                // subscription.
                targetHeaderCell.Text = value;
            }
        }

        public int RowSpan
        {
            get
            {
                return targetHeaderCell.RowSpan;
            }
            set
            {
                var oldValue = targetHeaderCell.RowSpan;
                targetHeaderCell.RowSpan = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RowSpan", oldValue, value);
                }
            }
        }

        public int ColSpan
        {
            get
            {
                return targetHeaderCell.ColSpan;
            }
            set
            {
                var oldValue = targetHeaderCell.ColSpan;
                targetHeaderCell.ColSpan = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("ColSpan", oldValue, value);
                }
            }
        }
        #endregion
    }
}
