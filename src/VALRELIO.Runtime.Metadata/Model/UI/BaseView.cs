/*
 * Base for view components: Title is stored in the inherited Alias, and the list of toolbar
 * categories is created on first read.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public abstract class BaseView : BaseComponent, IBaseView
    {
        public BaseView()
        {
        }

        public MultilingualField Title
        {
            get
            {
                return this.Alias;
            }
            set
            {
                var oldTitle = ((MultilingualField)Title);
                this.Alias = value;
                // Owner bookkeeping for the title object runs on every assignment; only the change
                // event depends on NotifyEnabled.
                this.OnOwnerAwareFieldChanged(oldTitle, value, "Title");
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Title", oldTitle, value);
                }

            }
        }
	
        private MetadataList<IToolbarCategoryInfo> toolbar;

        public MetadataList<IToolbarCategoryInfo> Toolbar
        {
            get
            {
                // Because of lazy creation, Toolbar never returns null.
                if (toolbar == null)
                {
                    toolbar = new MetadataList<IToolbarCategoryInfo>(this, "toolbar");
                }
                return toolbar;
            }
        }
	
    }
}
