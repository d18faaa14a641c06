/*
 * Describes an entity view bound to a data source. The constructor stamps its component type as
 * EntityView, it owns a lazily created list of category entries, and it carries a CategoryStyle
 * that reports changes only while NotifyEnabled is set.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Utils;
using System;
using VALRELIO.Runtime.Metadata.Listener;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("entityView")]
    public class EntityViewInfo : DataSouceBindingView, IEntityViewInfo
    {

       
        private CategoryStyle categoryStyle;
        private MetadataList<IEntityCategoryInfo> categories;
        public EntityViewInfo() {
            this.Type = ComponentType.EntityView;
        }

        public MetadataList<IEntityCategoryInfo> Categories
        {
            get
            {
                // The list is created on first read with this view as owner under the name
                // "Categories", so the getter never returns null and a view that is never read
                // holds no list.
                if (categories == null)
                {
                    categories = new MetadataList<IEntityCategoryInfo>(this, "Categories");
                }
                return categories;
            }
        }

        public CategoryStyle CategoryStyle
        {
            get { return categoryStyle; }
            set {
                if (NotifyEnabled)
                {
                    CategoryStyle oldValue = this.CategoryStyle;
                    this.categoryStyle = value;
                    OnPropertyChanged("CategoryStyle", oldValue, value);
                }
                else
                {
                    this.categoryStyle = value;
                }
            }
        }
    }
}
