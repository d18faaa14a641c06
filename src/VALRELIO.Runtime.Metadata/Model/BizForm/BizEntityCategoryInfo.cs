/*
 * Wraps an entity category so the business form layer can read and edit its name, caption and
 * layout grid while raising change notifications. Every property reads and writes straight through
 * to the wrapped category or its Layout. The only state held here is the reference to that
 * category. Setters read the old value before writing and call OnPropertyChanged only when
 * NotifyEnabled is set. The constructor hooks the caption's MapChanged event, so caption edits
 * come back out as a Text property change followed by a forwarded map change.
 */
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public class BizEntityCategoryInfo : ValueChangeNotifier, IBizEntityCategoryInfo
    {
        /// <summary>
        /// Every member except TargetCategory reads this reference without a null check. A null
        /// category passed to the constructor therefore only works until a property is touched.
        /// </summary>
        private IEntityCategoryInfo targetCategory;
        public IEntityCategoryInfo TargetCategory
        {
            get
            {
                return targetCategory;
            }
        }
        public BizEntityCategoryInfo(IEntityCategoryInfo targetCategory)
        {
            this.targetCategory = targetCategory;

            // The caption is cast to IValueChangeNotifier to reach its MapChanged event, so it
            // must implement that interface. The remove-then-add pair keeps this handler
            // subscribed at most once.
            if (targetCategory != null && targetCategory.Alias != null)
            {
                (targetCategory.Alias as IValueChangeNotifier).MapChanged -= BizEntityCategoryInfoAlias_MapChanged;
                (targetCategory.Alias as IValueChangeNotifier).MapChanged += BizEntityCategoryInfoAlias_MapChanged;
            }
        }

        void BizEntityCategoryInfoAlias_MapChanged(object sender, MapChangedEventArgs e)
        {
            // This is a reference comparison against the caption currently held by the category.
            // Only events from that object are reported as a Text change, with null given as the
            // old value.
            if (sender == this.Text)
            {
                this.OnPropertyChanged("Text", null, this.Text);
            }

            // The map change is forwarded whatever the sender is, so listeners on this wrapper see
            // every caption change.
            this.FireMapChanged(sender, e);
        }

        #region IBizEntityCategoryInfo 成员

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
                // Replacing the caption neither raises a property change nor moves the MapChanged
                // subscription made in the constructor.
                targetCategory.Alias = value;
            }
        }

        public int RowCount
        {
            get
            {
                // The grid settings live on the category's Layout object, so Layout must be
                // non-null for RowCount, ColCount, LabelWidth and LayoutStyle.
                return targetCategory.Layout.RowCount;
            }
            set
            {
                var oldValue = targetCategory.Layout.RowCount;
                targetCategory.Layout.RowCount = value;

                if (NotifyEnabled)
                {
                    OnPropertyChanged("RowCount", oldValue, value);
                }
            }
        }

        public int ColCount
        {
            get
            {
                return targetCategory.Layout.ColCount;
            }
            set
            {
                var oldValue = targetCategory.Layout.ColCount;
                targetCategory.Layout.ColCount = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("ColCount", oldValue, value);
                }
            }
        }

        public int LabelWidth
        {
            get
            {
                return targetCategory.Layout.LabelWidth;
            }
            set
            {
                var oldValue = targetCategory.Layout.LabelWidth;
                targetCategory.Layout.LabelWidth = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("LabelWidth", oldValue, value);
                }
            }
        }

        public LayoutStyle LayoutStyle
        {
            get
            {
                return targetCategory.Layout.LayoutStyle;
            }
            set
            {
                var oldValue = targetCategory.Layout.LayoutStyle;
                targetCategory.Layout.LayoutStyle = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("LayoutStyle", oldValue, value);
                }
            }
        }

        public MetadataList<FormFieldInfo> Fields
        {
            get
            {
                // This returns the category's own list, not a copy, so edits through it change the
                // underlying category directly and raise no notification here.
                return targetCategory.Fields;
            }
        }
        #endregion

    }
}
