/*
 * Wraps a UI grid view as a business page view, adding notifying lists of header rows and columns
 * and boolean grid settings. Header rows and columns are wrapped on the first read of Headers or
 * Columns. Later adds and removes on those lists are mirrored by index into the grid's Header and
 * Columns. The boolean flags map business names onto grid property keys (ShowFootRow to
 * ShowSummaryRow, AllowMultiRowSelect to MultiSelect) and notify under the business name.
 */
using System;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表格视图：包装UI表格视图（IGridViewInfo）
    /// </summary>
    public class BizGridViewInfo : BizPageViewInfo, IBizGridViewInfo
    {
        /// <summary>
        /// Null when the target view is not an IGridViewInfo; the list handlers then do nothing,
        /// but every grid-backed member throws NullReferenceException.
        /// </summary>
        private IGridViewInfo gridViewInfo;
        public BizGridViewInfo(BizPageInfo bizPage, IBaseView targetView) : base(bizPage, targetView)
        {
            gridViewInfo = targetView as IGridViewInfo;
        }

        private NoKeyNotifierList<IBizGridHeaderRowInfo> headers;
        private void InitHeaders()
        {
            headers = new NoKeyNotifierList<IBizGridHeaderRowInfo>(this, "headers");

            try
            {
                headers.BeginPauseEvent();
                // One wrapper per existing header row, in grid order, so list indexes match the
                // grid's Header indexes, which the handler relies on.
                foreach (HeaderRowInfo headerRow in this.gridViewInfo.Header)
                {
                    BizGridHeaderRowInfo bizHeaderRow = new BizGridHeaderRowInfo(headerRow);
                    headers.Add(bizHeaderRow);
                }
                this.headers.ListChanged -= headers_ListChanged;
                this.headers.ListChanged += headers_ListChanged;
            }
            finally
            {
                headers.EndPauseEvent();
            }
        }

        void headers_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Add inserts the wrapped row at e.Index, but only for a BizGridHeaderRowInfo. Remove
            // deletes the grid row at the same index. Other actions are ignored.
            if (gridViewInfo == null) { return; }
            if (sender == this.headers)
            {
                var headerRow = e.NewValue as BizGridHeaderRowInfo;
                switch (e.ActionType)
                {
                    case ActionType.Add:
                        if (headerRow != null)
                        {
                            this.gridViewInfo.Header.Insert(e.Index, headerRow.TargetHeaderRow);
                        }
                        break;
                    case ActionType.Remove:
                        this.gridViewInfo.Header.RemoveAt(e.Index);
                        break;
                }
            }
        }

        private NoKeyNotifierList<IBizGridColumnInfo> columns;
        private void InitColumns()
        {
            columns = new NoKeyNotifierList<IBizGridColumnInfo>(this, "columns");

            try
            {
                columns.BeginPauseEvent();
                // The columns are wrapped in grid order, so list positions equal grid column
                // positions when mirroring starts.
                foreach (IGridColumnInfo column in this.gridViewInfo.Columns)
                {
                    BizGridColumnInfo bizColumn = new BizGridColumnInfo(column);
                    columns.Add(bizColumn);
                }
                this.columns.ListChanged -= columns_ListChanged;
                this.columns.ListChanged += columns_ListChanged;
            }
            finally
            {
                columns.EndPauseEvent();
            }
        }

        void columns_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (gridViewInfo == null) { return; }
            if (sender == this.columns)
            {
                // Columns are matched through the interface, so any IBizGridColumnInfo's
                // TargetGridColumn is inserted at e.Index. A null item, or an action other than
                // Add or Remove, leaves the grid unchanged.
                var column = e.NewValue as IBizGridColumnInfo;
                switch (e.ActionType)
                {
                    case ActionType.Add:
                        if (column != null)
                        {
                            this.gridViewInfo.Columns.Insert(e.Index, column.TargetGridColumn);
                        }
                        break;
                    case ActionType.Remove:
                        this.gridViewInfo.Columns.RemoveAt(e.Index);
                        break;
                }
            }
        }

        /// <summary>
        /// 表格的布尔属性
        /// </summary>
        private bool GetGridProperty(string gridPropertyName)
        {
            // Convert.ToBoolean turns a null value into false; a string must read "True" or
            // "False" ignoring case, otherwise it throws FormatException.
            return Convert.ToBoolean(gridViewInfo.Properties[gridPropertyName].Value);
        }

        /// <summary>
        /// 写表格的布尔属性，并以本对象的属性名发出变化通知
        /// </summary>
        private void SetGridProperty(string propertyName, string gridPropertyName, bool value)
        {
            // The old value is read through the grid key before writing. Example: setting
            // ShowFootRow = true writes grid property ShowSummaryRow and raises "ShowFootRow" with
            // the old and new flags.
            bool oldValue = this.GetGridProperty(gridPropertyName);
            gridViewInfo.Properties[gridPropertyName].Value = value;
            if (NotifyEnabled)
            {
                OnPropertyChanged(propertyName, oldValue, value);
            }
        }

        #region IBizGridViewInfo 成员

        /// <summary>
        /// 数据源名称：表格绑定数据项的类型名称
        /// </summary>
        public string DataSourceName
        {
            get
            {
                // Returns an empty string when there is no data source object or it has no data
                // type.
                var dataSource = gridViewInfo.DataSourceObject;
                if (dataSource == null || dataSource.DataType == null)
                {
                    return string.Empty;
                }
                return dataSource.DataType.FullTypeName;
            }
        }

        /// <summary>
        /// 是否显示行号
        /// </summary>
        public bool ShowRowNumber
        {
            get { return this.GetGridProperty("ShowRowNumber"); }
            set { this.SetGridProperty("ShowRowNumber", "ShowRowNumber", value); }
        }

        /// <summary>
        /// 是否显示汇总行（表格属性ShowSummaryRow）
        /// </summary>
        public bool ShowFootRow
        {
            get { return this.GetGridProperty("ShowSummaryRow"); }
            set { this.SetGridProperty("ShowFootRow", "ShowSummaryRow", value); }
        }

        /// <summary>
        /// 是否允许多行选择（表格属性MultiSelect）
        /// </summary>
        public bool AllowMultiRowSelect
        {
            get { return this.GetGridProperty("MultiSelect"); }
            set { this.SetGridProperty("AllowMultiRowSelect", "MultiSelect", value); }
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        public bool ReadOnly
        {
            get { return this.GetGridProperty("ReadOnly"); }
            set { this.SetGridProperty("ReadOnly", "ReadOnly", value); }
        }

        /// <summary>
        /// 多表头行
        /// </summary>
        public NoKeyNotifierList<IBizGridHeaderRowInfo> Headers
        {
            get
            {
                if (headers == null)
                {
                    lock (this)
                    {
                        if (headers == null)
                        {
                            InitHeaders();
                        }
                    }
                }
                return headers;
            }
        }

        /// <summary>
        /// 表格列
        /// </summary>
        public NoKeyNotifierList<IBizGridColumnInfo> Columns
        {
            get
            {
                // Same double-checked creation under lock(this) as Headers; the first read wraps
                // the grid's current columns.
                if (columns == null)
                {
                    lock (this)
                    {
                        if (columns == null)
                        {
                            InitColumns();
                        }
                    }
                }
                return columns;
            }
        }
        #endregion
    }
}
