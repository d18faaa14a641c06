/*
 * Exposes an entity view to the business form layer as a list of wrapped categories plus its
 * category style, read-only flag and data source type name. The category list is built on first
 * access: each underlying category is wrapped in BizEntityCategoryInfo while list events are
 * paused. Only then is a ListChanged handler attached. From that point, adds and removes on the
 * wrapper list are copied into the underlying view's Categories at the same index, which keeps the
 * two lists aligned position for position. ReadOnly is stored in the component's property bag
 * rather than a typed field.
 */
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;
using System.Windows.Forms;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public class BizEntityViewInfo : BizPageViewInfo, IBizEntityViewInfo
    {
        private IEntityViewInfo entityViewInfo;
        public BizEntityViewInfo(BizPageInfo bizPage, IBaseView targetView) : base(bizPage, targetView)
        {
            // The as-cast yields null when the target view is not an entity view.
            // categories_ListChanged checks for that case.
            entityViewInfo = targetView as IEntityViewInfo;
        }

        private NoKeyNotifierList<IBizEntityCategoryInfo> categories;
        private void InitEntityCategories()
        {
            categories = new NoKeyNotifierList<IBizEntityCategoryInfo>(this, "categories");

            try
            {
                // EndPauseEvent is in the finally block, so the list is resumed even if wrapping a
                // category throws.
                categories.BeginPauseEvent();
                foreach (var category in this.entityViewInfo.Categories)
                {
                    BizEntityCategoryInfo bizCategory = new BizEntityCategoryInfo(category);
                    categories.Add(bizCategory);
                }
                // The handler is attached only after the fill. Otherwise each initial Add would be
                // inserted again into the underlying Categories and duplicate them.
                this.categories.ListChanged -= categories_ListChanged;
                this.categories.ListChanged += categories_ListChanged;
            }
            finally
            {
                categories.EndPauseEvent();
            }
        }

        void categories_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (entityViewInfo == null) { return; }
            if (sender == this.categories)
            {
                // Add needs NewValue to be the concrete BizEntityCategoryInfo so that its
                // TargetCategory can be inserted. Remove uses only the index.
                var category = e.NewValue as BizEntityCategoryInfo;
                switch (e.ActionType)
                {
                    case ActionType.Add:
                        // Inserting at the same index keeps wrapper position i matched to
                        // underlying position i. For example, adding at index 2 puts the wrapped
                        // category at index 2 in both lists.
                        this.entityViewInfo.Categories.Insert(e.Index, category.TargetCategory);
                        break;
                    case ActionType.Remove:
                        this.entityViewInfo.Categories.RemoveAt(e.Index);
                        break;
                }
            }

        }


        #region IBizEntityViewInfo 成员

        public string DataSourceName
        {
            get
            {
                // The name is taken from the bound data source's type: the view is cast to
                // IDataSourceBinding, then the chain goes DataSourceObject, DataType,
                // FullTypeName.
                return ((IDataSourceBinding)entityViewInfo).DataSourceObject.DataType.FullTypeName;
            }
        }



        public UI.CategoryStyle CategoryStyle
        {
            get
            {
                return entityViewInfo.CategoryStyle;
            }
            set
            {
                var oldValue = entityViewInfo.CategoryStyle;
                entityViewInfo.CategoryStyle = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("CategoryStyle", oldValue, value);
                }
            }
        }

        private bool readOnly;
        public bool ReadOnly
        {
            get
            {
                // The value is read from the property bag on every get and cast to bool. It is
                // also cached in readOnly, which the setter later reports as the old value.
                readOnly = (bool)((IBaseComponent)entityViewInfo).Properties["ReadOnly"].Value;
                return readOnly;
            }
            set
            {
                // The old value is whatever the getter last cached, and it is false if the getter
                // has not run yet.
                var oldValue = readOnly;
                ((IBaseComponent)entityViewInfo).Properties["ReadOnly"].Value = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("ReadOnly", oldValue, value);
                }
            }
        }

        public NoKeyNotifierList<IBizEntityCategoryInfo> Categories
        {
            get
            {
                // This is double-checked locking on this instance, so concurrent first reads build
                // the list only once.
                if (categories == null)
                {
                    lock (this)
                    {
                        if (categories == null)
                        {
                            InitEntityCategories();
                        }
                    }
                }
                return categories;
            }
        }
        #endregion
    }
}
