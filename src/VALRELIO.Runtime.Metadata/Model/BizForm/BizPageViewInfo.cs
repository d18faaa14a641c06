/*
 * Wraps a UI view of a business page so page-level code can read and edit it through typed
 * properties. CreateView picks the subclass from the view's component type. The constructor ties
 * the wrapper to its page, engine and target view. The proxy properties read and write straight
 * through to the target view's name, alias and property entries, raising change events when
 * NotifyEnabled is on. Changes to the multilingual label's map are relayed, so listeners on the
 * wrapper also hear edits made inside the label.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI.EntityView;
using VALRELIO.Runtime.Metadata.Model.UI.TabView;
using VALRELIO.Runtime.Metadata.Model.UI.WindowView;
using System;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务视图
    /// </summary>
    public abstract class BizPageViewInfo : ValueChangeNotifier, IBizPageViewInfo
    {
        private BizPageInfo bizPage;

        /// <summary>
        /// Copied from the page at construction so subclasses can reach the metadata engine without
        /// going through BizPage.
        /// </summary>
        protected Engine.IMetadataEngine engine;

        private UI.IBaseView targetView;

        /// <summary>
        /// Along with the fields below, a copy refreshed on each getter read; the setters report it
        /// as the old value in their change event.
        /// </summary>
        private bool visible;
        /// <summary>
        /// bool值，是否按视图宽度
        /// </summary>
        private bool autoWidth;
        /// <summary>
        /// bool值，是否自动填充高度
        /// </summary>
        private bool autoHeight;
        /// <summary>
        /// 视图宽度
        /// </summary>
        private Int32 width;
        /// <summary>
        /// 视图高度
        /// </summary>
        private Int32 height;

        /// <summary>
        /// Biz页面
        /// </summary>
        public BizPageInfo BizPage
        {
            get { return this.bizPage; }
        }


        /// <summary>
        /// 视图配置信息（ViewInfo）
        /// 目标页面目标视图，在配置中保持和 View ViewInfo
        /// </summary>
        public UI.IBaseView TargetView
        {
            get { return this.targetView; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bizPage"></param>
        /// <param name="targetView"></param>
        public BizPageViewInfo(BizPageInfo bizPage, UI.IBaseView targetView)
        {
            this.bizPage = bizPage;
            // bizPage must be non-null; its engine is taken once here, so a later change to the
            // page's engine is not seen by this wrapper.
            this.engine = bizPage.Engine;
            this.targetView = targetView;
            // targetView has to be assigned first because Text reads from it; removing the handler
            // before adding it ensures it is attached only once.
            if (this.Text != null)
            {
                (this.Text as IValueChangeNotifier).MapChanged -= new MapChangedEventHandler(this.BizPageViewInfoAlias_MapChanged);
                (this.Text as IValueChangeNotifier).MapChanged += new MapChangedEventHandler(this.BizPageViewInfoAlias_MapChanged);
            }
        }

        /// <summary>
        /// 根据视图类型创建不同用途的视图
        /// </summary>
        /// <param name="bizPage"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        public static BizPageViewInfo CreateView(BizPageInfo bizPage, UI.IBaseView view)
        {
            BizPageViewInfo bizView = null;
            // View types not listed fall to default and the method returns null, so callers must
            // check the result.
            switch (view.Type)
            {
                case UI.ComponentType.ToolbarView:
                    bizView = new BizToolbarViewInfo(bizPage, view);
                    break;
                case UI.ComponentType.EntityView:
                    bizView = new BizEntityViewInfo(bizPage, view);
                    break;
                // Plain and tree grids share one wrapper class.
                case UI.ComponentType.GridView:
                case UI.ComponentType.TreeGridView:
                    bizView = new BizGridViewInfo(bizPage, view);
                    break;
                case UI.ComponentType.TabView:
                    bizView = new BizTabViewInfo(bizPage, view);
                    break;
                case UI.ComponentType.WindowView:
                    bizView = new BizWindowView(bizPage, view);
                    break;
                default:break;
            }
            return bizView;
        }

        void BizPageViewInfoAlias_MapChanged(object sender, MapChangedEventArgs e)
        {
            // Only a change in this view's own label raises a Text property event, reported with a
            // null old value; every map change is forwarded regardless.
            if (sender == this.Text)
            {
                this.OnPropertyChanged("Text", null, this.Text);
            }
            this.FireMapChanged(sender, e);
        }

        #region proxy
        public string Name
        {
            get
            {
                return targetView.Name;
            }
            set
            {
                // The old name is captured before the write; the view's Name is updated even when
                // notification is off.
                string oldValue = targetView.Name;
                targetView.Name = value;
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
                // A FieldLabel entry takes priority over the alias. Its value is cast with as, so
                // a value that is not an IMultilingualField yields null rather than the alias.
                if (this.targetView.Properties.ContainsKey("FieldLabel") && this.targetView.Properties["FieldLabel"] != null)
                {
                    return this.targetView.Properties["FieldLabel"].Value as IMultilingualField;
                }
                return this.targetView.Alias;
            }
            set
            {
                // The setter checks only that the key exists, writing into the FieldLabel entry
                // when present and into the alias otherwise.
                if (this.targetView.Properties.ContainsKey("FieldLabel"))
                {
                    this.targetView.Properties["FieldLabel"].Value = value;
                }
                else
                {
                    this.targetView.Alias = value;
                }
            }
        }

        public bool Visible
        {
            get 
            {
                // The stored entry is Hidden, so visibility is its negation; the unboxing cast
                // requires the entry's value to be a bool.
                this.visible = !(bool)this.targetView.Properties["Hidden"].Value;
                return this.visible;
            }
            set
            {
                // oldValue is the field last refreshed by the getter, not the current entry, so it
                // can differ from the stored state if the getter was not called since the last
                // outside change.
                bool oldValue = this.visible;
                this.targetView.Properties["Hidden"].Value = !value;
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("Visible", oldValue, value);
                }
            }
        }
        public bool AutoWidth
        {
            get
            {
                // Same pattern as Visible without the inversion: the getter refreshes the field,
                // and the setter writes the entry and reports the last value read as old.
                autoWidth = (bool)this.targetView.Properties["AutoWidth"].Value;
                return autoWidth;
            }
            set
            {
                bool oldValue = autoWidth;
                this.targetView.Properties["AutoWidth"].Value = value;
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("AutoWidth", oldValue, value);
                }
            }
        }

        public bool AutoHeight
        {
            get
            {
                autoHeight = (bool)this.targetView.Properties["AutoHeight"].Value;
                return autoHeight;
            }
            set
            {
                bool oldValue = autoHeight;
                this.targetView.Properties["AutoHeight"].Value = value;
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("AutoHeight", oldValue, value);
                }
            }
        }

        public Int32 Width
        {
            get
            {
                // Convert.ToInt32 accepts any convertible value, so a stored string "120" reads as
                // 120 and a null entry value reads as 0.
                width = Convert.ToInt32(this.targetView.Properties["Width"].Value);
                return width;
            }
            set
            {
                int oldValue = width;
                this.targetView.Properties["Width"].Value = value;
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("Width", oldValue, value);
                }
            }
        }

        public Int32 Height
        {
            get
            {
                // Same conversion as Width, applied to the Height entry.
                height = Convert.ToInt32(this.targetView.Properties["Height"].Value);
                return height;
            }
            set
            {
                int oldValue = height;
                this.targetView.Properties["Height"].Value = value;
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("Height", oldValue, value);
                }
            }
        }
        #endregion
    }
}
