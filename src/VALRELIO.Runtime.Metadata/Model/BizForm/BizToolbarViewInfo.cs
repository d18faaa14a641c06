/*
 * Exposes the toolbar of a page view as a list of wrapped toolbar categories. The list is built on
 * first access by wrapping each entry of TargetView.Toolbar while list events are paused. A
 * ListChanged handler is then attached so later adds and removes on the wrapper list are applied
 * to the underlying Toolbar at the same index.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public class BizToolbarViewInfo : BizPageViewInfo, IBizToolbarViewInfo
    {
        public BizToolbarViewInfo(BizPageInfo bizPage, IBaseView targetView) : base(bizPage, targetView) { }

        private NoKeyNotifierList<IBizToolbarCategoryInfo> categories;
        private void InitToolbarCategories()
        {
            categories = new NoKeyNotifierList<IBizToolbarCategoryInfo>(this, "categories");

            try
            {
                categories.BeginPauseEvent();
                foreach (var category in this.TargetView.Toolbar)
                {
                    BizToolbarCategoryInfo bizCategory = new BizToolbarCategoryInfo(category);
                    categories.Add(bizCategory);
                }
                // The categories field is already assigned at this point, so the Categories getter
                // returns it directly instead of re-entering the initializer. The handler is
                // attached after the fill so the initial Adds are not inserted into Toolbar a
                // second time.
                this.Categories.ListChanged -= Categories_ListChanged;
                this.Categories.ListChanged += Categories_ListChanged;
            }
            finally
            {
                categories.EndPauseEvent();
            }
        }

        void Categories_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Without a target view there is no toolbar to mirror into, so list changes are
            // ignored.
            if (TargetView == null) { return; }
            if (sender == this.Categories)
            {
                // NewValue is cast to the interface, so any IBizToolbarCategoryInfo can be added.
                // Its TargetCategory is what lands in the underlying toolbar.
                var category = e.NewValue as IBizToolbarCategoryInfo;
                switch (e.ActionType)
                {
                    case ActionType.Add:
                        // Using the same index keeps wrapper and toolbar entries aligned position
                        // for position. For example, removing index 1 drops the second entry from
                        // both lists.
                        this.TargetView.Toolbar.Insert(e.Index, category.TargetCategory);
                        break;
                    case ActionType.Remove:
                        this.TargetView.Toolbar.RemoveAt(e.Index);
                        break;
                }
            }
        }

        public NoKeyNotifierList<IBizToolbarCategoryInfo> Categories
        {
            get
            {
                if (categories == null)
                {
                    // This is double-checked locking on this instance, so only one thread builds
                    // the category list.
                    lock (this)
                    {
                        if (categories == null)
                        {
                            InitToolbarCategories();
                        }
                    }
                }
                return categories;
            }
        }
    }
}
