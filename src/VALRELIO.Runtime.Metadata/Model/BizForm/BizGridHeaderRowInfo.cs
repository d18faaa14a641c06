/*
 * Wraps a UI header row and exposes its cells as a notifying list of cell wrappers. The list is
 * built on the first read of Cells, one wrapper per header column in the row's order. From then
 * on, adds and removes on the list are mirrored by index into the wrapped row, so both must keep
 * the same order.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表格表头行：包装UI表格的表头行（HeaderRowInfo）
    /// </summary>
    public class BizGridHeaderRowInfo : ValueChangeNotifier, IBizGridHeaderRowInfo
    {
        private HeaderRowInfo targetHeaderRow;
        public HeaderRowInfo TargetHeaderRow
        {
            get
            {
                return targetHeaderRow;
            }
        }
        public BizGridHeaderRowInfo(HeaderRowInfo targetHeaderRow)
        {
            this.targetHeaderRow = targetHeaderRow;
        }

        private NoKeyNotifierList<IBizGridHeaderCellInfo> cells;
        private void InitCells()
        {
            cells = new NoKeyNotifierList<IBizGridHeaderCellInfo>(this, "cells");

            try
            {
                // The wrappers for existing cells are added before the ListChanged handler is
                // attached. EndPauseEvent sits in finally, so it runs even if a wrapper
                // constructor throws.
                cells.BeginPauseEvent();
                foreach (HeaderColumnInfo headerColumn in this.targetHeaderRow)
                {
                    BizGridHeaderCellInfo bizCell = new BizGridHeaderCellInfo(headerColumn);
                    cells.Add(bizCell);
                }
                this.cells.ListChanged -= cells_ListChanged;
                this.cells.ListChanged += cells_ListChanged;
            }
            finally
            {
                cells.EndPauseEvent();
            }
        }

        void cells_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Returns early when no row is wrapped. Add inserts the new wrapper's cell at the same
            // index in the row, but only for a BizGridHeaderCellInfo. Remove deletes the row's
            // cell at the event index. Other action types change nothing, so list and row stay
            // aligned only while every added item is such a wrapper.
            if (targetHeaderRow == null) { return; }
            if (sender == this.cells)
            {
                var cell = e.NewValue as BizGridHeaderCellInfo;
                switch (e.ActionType)
                {
                    case ActionType.Add:
                        if (cell != null)
                        {
                            this.targetHeaderRow.Insert(e.Index, cell.TargetHeaderCell);
                        }
                        break;
                    case ActionType.Remove:
                        this.targetHeaderRow.RemoveAt(e.Index);
                        break;
                }
            }
        }

        #region IBizGridHeaderRowInfo 成员

        /// <summary>
        /// 表头单元格
        /// </summary>
        public NoKeyNotifierList<IBizGridHeaderCellInfo> Cells
        {
            get
            {
                // Double-checked creation under lock(this); the first read wraps the row's current
                // cells.
                if (cells == null)
                {
                    lock (this)
                    {
                        if (cells == null)
                        {
                            InitCells();
                        }
                    }
                }
                return cells;
            }
        }
        #endregion
    }
}
