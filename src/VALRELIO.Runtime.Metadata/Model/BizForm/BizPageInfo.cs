/*
 * Presents a UI page, looked up by full name through the metadata engine, as a page of a business
 * form. The page is loaded on first use of TargetPage, and most members read and write straight
 * through to it, notifying when NotifyEnabled is set. Some settings live in the page's extended
 * data (need-auth, detail entity, popup) and others in its Properties bag (width, height). Views
 * are wrapped on the first read of Views. Later adds and removes are mirrored onto the page's
 * views by object identity rather than by index.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务界面：包装业务表单引用的UI页面（IPageInfo），读写都落在目标页面上
    /// </summary>
    public class BizPageInfo : ValueChangeNotifier, IBizPageInfo
    {
        /// <summary>
        /// 扩展属性：明细实体名称
        /// </summary>
        private const string DetailEntityNameKey = "S_DetailEntityName";

        /// <summary>
        /// 扩展属性：是否以弹出窗口方式打开
        /// </summary>
        private const string IsPopupWindowKey = "S_IsPopupWindow";

        /// <summary>
        /// 所属业务表单
        /// </summary>
        private BizFormInfo bizForm;

        /// <summary>
        /// Captured from the form in the constructor; the Engine getter fetches it again from the
        /// form if it was null.
        /// </summary>
        private IMetadataEngine engine;

        /// <summary>
        /// 目标页面完整名称
        /// </summary>
        private string pageFullName;

        /// <summary>
        /// Stays null when the name is blank or the engine finds nothing; each later read of
        /// TargetPage then retries the lookup.
        /// </summary>
        private IPageInfo targetPage;

        /// <summary>
        /// Holds wrappers only for the views CreateView could wrap, so its indexes can differ from
        /// the page's view indexes.
        /// </summary>
        private NoKeyNotifierList<IBizPageViewInfo> views;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bizForm">所属业务表单</param>
        /// <param name="pageFullName">目标页面完整名称</param>
        public BizPageInfo(BizFormInfo bizForm, string pageFullName)
        {
            this.bizForm = bizForm;
            // The form is dereferenced here, so a null form throws NullReferenceException.
            this.engine = bizForm.Engine;
            this.pageFullName = pageFullName;
        }

        /// <summary>
        /// 元数据引擎
        /// </summary>
        public IMetadataEngine Engine
        {
            get
            {
                if (this.engine == null && this.bizForm != null)
                {
                    this.engine = this.bizForm.Engine;
                }
                return this.engine;
            }
        }

        /// <summary>
        /// 目标页面（UI页面元数据）
        /// </summary>
        public IPageInfo TargetPage
        {
            get
            {
                if (this.targetPage == null)
                {
                    lock (this)
                    {
                        if (this.targetPage == null)
                        {
                            // With a blank name the lookup is skipped; members that go through
                            // TargetPage then throw NullReferenceException until a page is found.
                            if (!string.IsNullOrWhiteSpace(this.pageFullName))
                            {
                                this.targetPage = this.Engine.GetObject<IPageInfo>(this.pageFullName);
                            }
                            // Page alias edits are forwarded to this object's MapChanged
                            // listeners. Remove-then-add avoids a double subscription, and only
                            // the alias present when the page loads is watched.
                            if (this.targetPage != null && this.targetPage.Alias != null)
                            {
                                ((IValueChangeNotifier)this.targetPage.Alias).MapChanged -= BizPageInfoAlias_MapChanged;
                                ((IValueChangeNotifier)this.targetPage.Alias).MapChanged += BizPageInfoAlias_MapChanged;
                            }
                        }
                    }
                }
                return this.targetPage;
            }
        }

        void BizPageInfoAlias_MapChanged(object sender, MapChangedEventArgs e)
        {
            // Unlike the grid wrappers, no property change is raised here; only the map change is
            // passed on.
            this.FireMapChanged(sender, e);
        }

        private void InitViews()
        {
            views = new NoKeyNotifierList<IBizPageViewInfo>(this, "views");

            try
            {
                views.BeginPauseEvent();
                foreach (IBaseView view in this.TargetPage.Views)
                {
                    BizPageViewInfo bizView = BizPageViewInfo.CreateView(this, view);
                    // A null from CreateView means the view kind isn't wrapped; that view stays on
                    // the page but not in the list.
                    if (bizView != null)
                    {
                        views.Add(bizView);
                    }
                }
                this.views.ListChanged -= views_ListChanged;
                this.views.ListChanged += views_ListChanged;
            }
            finally
            {
                views.EndPauseEvent();
            }
        }

        /// <summary>
        /// 业务视图增删时同步目标页面的视图（业务视图只包装部分视图类型，所以按对象而不按序号同步）
        /// </summary>
        void views_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Nothing is mirrored while the page is unloaded; the field is read directly, so this
            // handler never triggers a lookup.
            if (this.targetPage == null) { return; }
            if (sender == this.views)
            {
                switch (e.ActionType)
                {
                    case ActionType.Add:
                        var newView = e.NewValue as IBizPageViewInfo;
                        // Skips items that aren't wrappers, have no target view, or whose view is
                        // already on the page, so re-adding an existing view doesn't duplicate it.
                        if (newView == null || newView.TargetView == null || this.targetPage.Views.Contains(newView.TargetView))
                        {
                            break;
                        }
                        // The position comes from the next wrapper in the list: the new view goes
                        // just before that wrapper's view on the page. With list [A, N, B] and N
                        // added at index 1, N's view is inserted before B's. If N is last, or the
                        // next view isn't on the page, it is appended.
                        int index = -1;
                        if (e.Index + 1 < this.views.Count && this.views[e.Index + 1].TargetView != null)
                        {
                            index = this.targetPage.Views.IndexOf(this.views[e.Index + 1].TargetView);
                        }
                        if (index >= 0)
                        {
                            this.targetPage.Views.Insert(index, newView.TargetView);
                        }
                        else
                        {
                            this.targetPage.Views.Add(newView.TargetView);
                        }
                        break;
                    case ActionType.Remove:
                        // Removal uses OldValue and removes by object, so it works whatever the
                        // view's page index is.
                        var oldView = e.OldValue as IBizPageViewInfo;
                        if (oldView != null && oldView.TargetView != null)
                        {
                            this.targetPage.Views.Remove(oldView.TargetView);
                        }
                        break;
                }
            }
        }

        #region IBizPageBaseInfo 成员

        /// <summary>
        /// 页面完整名称
        /// </summary>
        public string FullName
        {
            get
            {
                // Before the page is loaded, this returns the name given at construction without
                // triggering a lookup.
                if (this.targetPage != null)
                {
                    return this.targetPage.FullName;
                }
                return this.pageFullName;
            }
        }

        public string Namespace
        {
            get
            {
                // Reading any member through TargetPage loads the page on first use.
                return this.TargetPage.Namespace;
            }
            set
            {
                var oldValue = this.TargetPage.Namespace;
                this.TargetPage.Namespace = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Namespace", oldValue, value);
                }
            }
        }

        public string Name
        {
            get
            {
                return this.TargetPage.Name;
            }
            set
            {
                var oldValue = this.TargetPage.Name;
                this.TargetPage.Name = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Name", oldValue, value);
                }
            }
        }

        public MultilingualField Alias
        {
            get
            {
                // The as-cast yields null when the page alias is not a MultilingualField.
                return this.TargetPage.Alias as MultilingualField;
            }
            set
            {
                // A new alias raises no property change and keeps the MapChanged subscription on
                // the alias seen at load.
                this.TargetPage.Alias = value;
            }
        }

        /// <summary>
        /// 页面访问地址
        /// </summary>
        public string Url
        {
            get
            {
                return this.TargetPage.GetUrl();
            }
        }

        /// <summary>
        /// 页面参数
        /// </summary>
        public PageParamsInfo Params
        {
            get
            {
                return this.TargetPage.Params;
            }
        }

        public MultilingualField Description
        {
            get
            {
                return this.TargetPage.Description as MultilingualField;
            }
            set
            {
                this.TargetPage.Description = value;
            }
        }

        /// <summary>
        /// 是否需要权限校验
        /// </summary>
        public bool NeedAuth
        {
            get
            {
                // Authorization is on unless the extended data holds the explicit false value, so
                // a missing entry reads as true.
                return !this.TargetPage.ExtData.HasExtendData(ExtDataConsts.Sys_NeedAuth, ExtDataConsts.False);
            }
            set
            {
                // The old value is read through the getter. Writing always stores an explicit true
                // or false, so after any set the entry exists.
                var oldValue = this.NeedAuth;
                this.TargetPage.ExtData.SetValue(ExtDataConsts.Sys_NeedAuth, value ? ExtDataConsts.True : ExtDataConsts.False);
                if (NotifyEnabled)
                {
                    OnPropertyChanged("NeedAuth", oldValue, value);
                }
            }
        }

        #endregion

        #region IBizPageInfo 成员

        /// <summary>
        /// 父页面名称
        /// </summary>
        public string ParentPageName
        {
            get
            {
                return this.TargetPage.ParentPageName;
            }
        }

        /// <summary>
        /// 主实体名称（即业务表单的主实体）
        /// </summary>
        public string MasterEntityName
        {
            get
            {
                // Comes from the owning form, not from the page.
                return this.bizForm.MasterEntityName;
            }
        }

        /// <summary>
        /// 明细实体名称，保存在目标页面的扩展属性中
        /// </summary>
        public string DetailEntityName
        {
            get
            {
                return this.TargetPage.ExtData.GetValue(DetailEntityNameKey);
            }
            set
            {
                var oldValue = this.DetailEntityName;
                // Null or empty removes the entry instead of storing an empty value; the
                // notification still fires.
                if (string.IsNullOrEmpty(value))
                {
                    this.TargetPage.ExtData.RemoveByKey(DetailEntityNameKey);
                }
                else
                {
                    this.TargetPage.ExtData.SetValue(DetailEntityNameKey, value);
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DetailEntityName", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 数据源类型：扩展属性DataSourceType为Query，或页面主数据项为查询时为查询，否则为实体
        /// </summary>
        public BizPageDataSourceType DataSourceType
        {
            get
            {
                // An explicit extended-data marking wins; otherwise the first data-context item's
                // basic type decides. HasValidateDataContext is checked before DataContext[0] is
                // read.
                if (this.TargetPage.ExtData.HasExtendData(ExtDataConsts.DataSourceType, ExtDataConsts.DataSource_Query))
                {
                    return BizPageDataSourceType.Query;
                }
                if (this.TargetPage.HasValidateDataContext() && this.TargetPage.DataContext[0].DataType.BasicType == BasicDataType.Query)
                {
                    return BizPageDataSourceType.Query;
                }
                return BizPageDataSourceType.Entity;
            }
        }

        /// <summary>
        /// 数据源名称：页面主数据项（DataContext第一项）的类型名称
        /// </summary>
        public string DataSourceName
        {
            get
            {
                if (this.TargetPage.HasValidateDataContext())
                {
                    return this.TargetPage.DataContext[0].DataType.FullTypeName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 是否以弹出窗口方式打开，保存在目标页面的扩展属性中
        /// </summary>
        public bool IsPopupWindow
        {
            get
            {
                // Only the explicit true value counts; a missing entry or any other value reads as
                // false.
                return this.TargetPage.ExtData.HasExtendData(IsPopupWindowKey, ExtDataConsts.True);
            }
            set
            {
                var oldValue = this.IsPopupWindow;
                this.TargetPage.ExtData.SetValue(IsPopupWindowKey, value ? ExtDataConsts.True : ExtDataConsts.False);
                if (NotifyEnabled)
                {
                    OnPropertyChanged("IsPopupWindow", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 页面宽度（页面属性Width）
        /// </summary>
        public int PageWidth
        {
            get
            {
                // Convert.ToInt32 turns a null value into 0 and throws FormatException for a
                // non-numeric string.
                return Convert.ToInt32(this.TargetPage.Properties["Width"].Value);
            }
            set
            {
                // The old value is read through the getter, so a non-numeric stored width makes
                // the setter throw before it writes.
                var oldValue = this.PageWidth;
                this.TargetPage.Properties["Width"].Value = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("PageWidth", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 页面高度（页面属性Height）
        /// </summary>
        public int PageHeight
        {
            get
            {
                return Convert.ToInt32(this.TargetPage.Properties["Height"].Value);
            }
            set
            {
                var oldValue = this.PageHeight;
                this.TargetPage.Properties["Height"].Value = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("PageHeight", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 业务视图
        /// </summary>
        public NoKeyNotifierList<IBizPageViewInfo> Views
        {
            get
            {
                // Double-checked under lock(this); the first read also loads TargetPage through
                // InitViews.
                if (views == null)
                {
                    lock (this)
                    {
                        if (views == null)
                        {
                            InitViews();
                        }
                    }
                }
                return views;
            }
        }

        #endregion
    }
}
