/*
 * Wraps a toolbar category and exposes its name, caption, kind, button alignment and items. Kind
 * and alignment are translated between the UI enums and the business-layer enums in both
 * directions, one case for each member. Getters throw for UI values outside the three known cases,
 * and they cache the translated value in a field that the setter reports as the old value. As with
 * entity categories, the constructor hooks the caption's MapChanged event so caption edits come
 * back out as a Text property change plus a forwarded map change.
 */
using System;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public class BizToolbarCategoryInfo : ValueChangeNotifier, IBizToolbarCategoryInfo
    {
        private IToolbarCategoryInfo targetCategory;
        public IToolbarCategoryInfo TargetCategory
        {
            get
            {
                return targetCategory;
            }
        }
        public BizToolbarCategoryInfo(IToolbarCategoryInfo targetCategory)
        {
            this.targetCategory = targetCategory;

            // The caption must implement IValueChangeNotifier for the cast to reach MapChanged.
            // Removing before adding keeps this handler subscribed at most once.
            if (targetCategory != null && targetCategory.Alias != null)
            {
                (targetCategory.Alias as IValueChangeNotifier).MapChanged -= BizToolbarCategoryInfoAlias_MapChanged;
                (targetCategory.Alias as IValueChangeNotifier).MapChanged += BizToolbarCategoryInfoAlias_MapChanged;
            }

            // Items reads targetCategory.Items, so despite the null check above, construction
            // needs a non-null category.
            this.Items.ListChanged -= Items_ListChanged;
            this.Items.ListChanged += Items_ListChanged;
        }

        void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (targetCategory == null) { return; }
        }

        void BizToolbarCategoryInfoAlias_MapChanged(object sender, MapChangedEventArgs e)
        {
            // This is a reference comparison against the current caption, and it reports Text
            // changed with null as the old value.
            if (sender == this.Text)
            {
                this.OnPropertyChanged("Text", null, this.Text);
            }

            // The map change is forwarded for every sender, so listeners on this wrapper see each
            // caption change.
            this.FireMapChanged(sender, e);
        }

        #region IBizToolbarCategoryInfo 成员

        public string Name
        {
            get
            {
                return targetCategory.Name;
            }
            set
            {
                var oldValue = targetCategory.Name;
                targetCategory.Name = value;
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
                return targetCategory.Alias;
            }
            set
            {
                // Replacing the caption raises no property change and does not move the MapChanged
                // subscription made in the constructor.
                targetCategory.Alias = value;
            }
        }

        private BizToolbarCategoryType categoryType;
        public BizToolbarCategoryType CategoryType
        {
            get
            {
                // Each UI kind maps to the business kind of the same name. Any other value reaches
                // the default branch and throws an Exception whose message includes that value.
                switch (targetCategory.Type)
                {
                    case UI.CategoryType.NormalToolbar:
                        categoryType = BizToolbarCategoryType.NormalToolbar;
                        break;
                    case UI.CategoryType.PagingToolbar:
                        categoryType = BizToolbarCategoryType.PagingToolbar;
                        break;
                    case UI.CategoryType.CommandToolbar:
                        categoryType = BizToolbarCategoryType.CommandToolbar;
                        break;
                    default:
                        throw new Exception(string.Format("不支持的ToolbarCategoryType: {0}", targetCategory.Type));
                }
                return categoryType;
            }
            set
            {
                // The old value is the kind cached by the last getter read, and it is the enum
                // default if the getter has not run.
                var oldValue = categoryType;
                // A value outside the three listed cases leaves the target unchanged, but a change
                // notification is still raised when notifications are enabled.
                switch (value)
                {
                    case BizToolbarCategoryType.NormalToolbar:
                        targetCategory.Type = UI.CategoryType.NormalToolbar;
                        break;
                    case BizToolbarCategoryType.PagingToolbar:
                        targetCategory.Type = UI.CategoryType.PagingToolbar;
                        break;
                    case BizToolbarCategoryType.CommandToolbar:
                        targetCategory.Type = UI.CategoryType.CommandToolbar;
                        break;
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("CategoryType", oldValue, value);
                }
            }
        }

        private BizToolbarAlignType alignType;
        public BizToolbarAlignType AlignType
        {
            get
            {
                // Left, Center and Right map to the business alignments of the same name. Any
                // other UI alignment throws an Exception whose message includes that alignment.
                switch (targetCategory.ButtonAlign)
                {
                    case UI.AlignType.Left:
                        alignType = BizToolbarAlignType.Left;
                        break;
                    case UI.AlignType.Center:
                        alignType = BizToolbarAlignType.Center;
                        break;
                    case UI.AlignType.Right:
                        alignType = BizToolbarAlignType.Right;
                        break;
                    default:
                        throw new Exception(string.Format("不支持的AlignType: {0}", targetCategory.ButtonAlign));
                }
                return alignType;
            }
            set
            {
                // The old value comes from the last getter read, just as in CategoryType.
                var oldValue = alignType;
                // An unlisted alignment leaves the target's ButtonAlign as it was, yet a change is
                // still reported when NotifyEnabled is set.
                switch (value)
                {
                    case BizToolbarAlignType.Left:
                        targetCategory.ButtonAlign = UI.AlignType.Left;
                        break;
                    case BizToolbarAlignType.Center:
                        targetCategory.ButtonAlign = UI.AlignType.Center;
                        break;
                    case BizToolbarAlignType.Right:
                        targetCategory.ButtonAlign = UI.AlignType.Right;
                        break;
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("AlignType", oldValue, value);
                }
            }
        }

        public MetadataList<IToolbarItemInfo> Items
        {
            get
            {
                // This returns the category's own item list, so edits through it change the
                // underlying toolbar category directly.
                return targetCategory.Items;
            }
        }
        #endregion
    }
}
