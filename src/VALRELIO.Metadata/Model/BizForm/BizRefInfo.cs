/*
 * Describes a reference from a form to a persistent entity and a page, both stored by full name
 * and resolved through the IMetadataEngine passed to the constructor. Setting either name resolves
 * the object at once with GetObject. The getters call TryGetObject only when nothing is cached
 * yet. Setters raise change notifications when NotifyEnabled is set. The page config and field
 * list are created in the constructor and have no setters.
 */
using System;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    [XStreamAlias("bizRefInfo")]
    public class BizRefInfo : ValueChangeNotifier, IBizRefInfo
    {
        /// <summary>
        /// This field is omitted from serialization, and while it is null every engine lookup in
        /// this class is skipped.
        /// </summary>
        [XStreamOmitField()]
        private IMetadataEngine engine;

        private String refEntityFullName;
        [XStreamOmitField()]
        private IPersistentEntityInfo refEntity;
        private String refPageFullName;
        [XStreamOmitField()]
        private IPageInfo refPage;
        private IRefPageConfig refPageConfig;
        private NoKeyNotifierList<IRefFieldInfo> refFields;
        /// <summary>
        /// IsLinkProperty and DisplayPropName are omitted from serialization, so they hold runtime
        /// state only.
        /// </summary>
        [XStreamOmitField()]
        private Boolean isLinkProperty;
        [XStreamOmitField()]
        private String displayPropName;

        public BizRefInfo(IMetadataEngine engine)
        {
            refFields = new NoKeyNotifierList<IRefFieldInfo>(this, "refFields");
            refPageConfig = new BizRefPageConfig();
            this.engine = engine;
        }

        [NotNullOrEmptyValidator]
        public String RefEntityFullName
        {
            get
            {
                return refEntityFullName;
            }
            set
            {
                String oldValue = refEntityFullName;
                refEntityFullName = value;
                // Listeners are notified before refEntity is resolved again. A handler that reads
                // RefEntity therefore still sees any entity cached for the previous name.
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RefEntityFullName", oldValue, value);
                }
                if (this.engine != null && !String.IsNullOrWhiteSpace(value))
                {
                    refEntity = engine.GetObject<IPersistentEntityInfo>(value);
                }
            }
        }

        public IPersistentEntityInfo RefEntity
        {
            get
            {
                // The lookup runs only when nothing is cached. A TryGetObject miss leaves null, so
                // the lookup is repeated on each later read.
                if (refEntity == null && this.engine != null && !String.IsNullOrWhiteSpace(this.RefEntityFullName))
                {
                    refEntity = engine.TryGetObject<IPersistentEntityInfo>(this.RefEntityFullName);
                }
                return refEntity;
            }
        }

        [NotNullOrEmptyValidator]
        public String RefPageFullName
        {
            get
            {
                return refPageFullName;
            }
            set
            {
                String oldValue = refPageFullName;
                refPageFullName = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RefPageFullName", oldValue, value);
                }
                if (this.engine != null && !String.IsNullOrWhiteSpace(value))
                {
                    refPage = engine.GetObject<IPageInfo>(value);
                }
            }
        }

        public IPageInfo RefPageInfo
        {
            get
            {
                // This follows the same lazy pattern as RefEntity, applied to the page.
                if (refPage == null && this.engine != null && !String.IsNullOrWhiteSpace(this.RefPageFullName)) 
                {
                    refPage = engine.TryGetObject<IPageInfo>(this.RefPageFullName);
                }
                return refPage;
            }
        }

        public IRefPageConfig RefPageConfig
        {
            get
            {
                // There is no setter, so callers configure the BizRefPageConfig instance made in
                // the constructor rather than replacing it.
                return refPageConfig;
            }
        }

        public Boolean IsLinkProperty
        {
            get
            {
                return isLinkProperty;
            }
            set
            {
                Boolean oldValue = isLinkProperty;
                isLinkProperty = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("IsLinkProperty", oldValue, value);
                }
            }
        }

        public String DisplayPropName
        {
            get
            {
                return displayPropName;
            }
            set
            {
                String oldValue = displayPropName;
                this.displayPropName = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DisplayPropName", oldValue, value);
                }
            }
        }

        public NoKeyNotifierList<IRefFieldInfo> RefFields
        {
            get 
            {
                // This returns the list made in the constructor; entries are added or removed
                // through the list itself.
                return refFields;
            }
        }
    }
}
