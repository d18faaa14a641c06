/*
 * Presents a persistent entity's metadata as an entity of a business form and builds the form's
 * entity tree from it. BizEntityInfo finds its target entity by name through the engine on first
 * use and passes name, alias and table edits through to it. On first read it builds three lists
 * from the entity's properties: composed one-to-many children as nested BizEntityInfo objects,
 * many-to-one references as RefEntityInfo objects, and the plain non-link properties. Flags and
 * extra values are kept in the ExtData of the entity or link property, so getters read them again
 * on every call. Both classes pass alias map changes on as their own events.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.BizDim;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BizForm;
using VALRELIO.Runtime.Common;

namespace VALRELIO.Runtime.Metadata.Model.BizForm {
    public class BizEntityInfo : ValueChangeNotifier, IBizEntityInfo {
        /// <summary>
        /// The engine comes from the form, and the entity lookup waits until the first TargetEntity
        /// read, so a child can be built from a bare destination name.
        /// </summary>
        public BizEntityInfo(BizFormInfo bizForm, string targetEntityName) {
            this.bizForm = bizForm;
            this.engine = bizForm.Engine;
            this.targetEntityName = targetEntityName;
        }

        BizFormInfo bizForm;
        public BizFormInfo BizForm { get { return bizForm; } }

        IMetadataEngine engine;

        public IMetadataEngine Engine { get { return engine; } }

        string targetEntityName;
        public string TargetEntityName { get { return targetEntityName; } }

        IPersistentEntityInfo targetEntity;
        public IPersistentEntityInfo TargetEntity {
            get {
                // Double-checked locking on this instance. If the name is blank or the lookup
                // gives null, the field stays null and every later read tries the lookup again.
                if (targetEntity == null) {
                    lock (this) {
                        if (targetEntity == null) {
                            if (!string.IsNullOrWhiteSpace(targetEntityName))
                                targetEntity = engine.GetObject<IPersistentEntityInfo>(targetEntityName);
                            if (targetEntity != null) {
                                // Removing the handler before adding it leaves exactly one
                                // subscription, even if this block runs more than once against the
                                // same alias object.
                                if (targetEntity.Alias != null) {
                                    ((IValueChangeNotifier)targetEntity.Alias).MapChanged -= BizEntityInfoAlias_MapChanged;
                                    ((IValueChangeNotifier)targetEntity.Alias).MapChanged += BizEntityInfoAlias_MapChanged;
                                }
                            }
                        }
                    }
                }
                return targetEntity;
            }
            // The name is taken from the new entity so TargetMetadataNames and the source-name
            // check in InitDetailEntities follow it. Clearing refEntities makes the next
            // RefEntities read rebuild that list from the new entity.
            set {
                IPersistentEntityInfo oldValue = targetEntity;
                targetEntity = value;
                targetEntityName = targetEntity.FullName;
                refEntities = null;
                if (NotifyEnabled) OnPropertyChanged("TargetEntity", oldValue, value);
            }
        }

        /// <summary>
        /// Passes alias map changes on as this wrapper's own map-changed event, so listeners of the
        /// form entity see edits made to the underlying alias.
        /// </summary>
        private void BizEntityInfoAlias_MapChanged(object sender, MapChangedEventArgs e) {
            this.FireMapChanged(sender, e);
        }

        /// <summary>
        /// These members read and write straight through TargetEntity, so they trigger the lazy
        /// lookup. They raise no notification of their own, unlike TableName below.
        /// </summary>
        public string Namespace { get { return this.TargetEntity.Namespace; } set { this.TargetEntity.Namespace = value; } }

        public string Name { get { return this.TargetEntity.Name; } set { this.TargetEntity.Name = value; } }

        public IMultilingualField Alias { get { return this.TargetEntity.Alias; } set { this.TargetEntity.Alias = value; } }

        public string ParentEntityName { get { return this.TargetEntity.ParentEntityName; } }

        /// <summary>
        /// The old value is read before the write so the change notification carries both values.
        /// </summary>
        public string TableName { get { return this.TargetEntity.TableName; } set {
            string oldValue = this.TargetEntity.TableName;
            this.TargetEntity.TableName = value;
            if (NotifyEnabled) OnPropertyChanged("TableName", oldValue, value);
        } }
        bool isMasterEntity;
        public bool IsMasterEntity {
            get {
                // The flag is stored as the ExtData key "IsMasterEntity" with the value "true".
                // Reading it again each time keeps the property in step with direct ExtData edits.
                // The field only remembers the last value read, and the setter reports that as the
                // old value.
                isMasterEntity = this.TargetEntity.ExtData.HasExtendData("IsMasterEntity", "true");
                return isMasterEntity;
            }
            set {
                bool oldValue = isMasterEntity;
                // Clearing the flag removes the key instead of storing "false", so a present key
                // always means true.
                if (value)
                    this.TargetEntity.ExtData.SetValue("IsMasterEntity", "true");
                else
                    this.TargetEntity.ExtData.RemoveByKey("IsMasterEntity");
                if (NotifyEnabled) OnPropertyChanged("IsMasterEntity", oldValue, value);
            }
        }
        // 明细子对象
        NoKeyNotifierList<IBizEntityInfo> detailEntities;
        /// <summary>
        /// Built once under a lock on this instance, on first read, by InitDetailEntities.
        /// </summary>
        public NoKeyNotifierList<IBizEntityInfo> DetailEntities {
            get {
                if (detailEntities == null) {
                    lock (this) {
                        if (detailEntities == null) {
                            InitDetailEntities();
                        }
                    }
                }
                return detailEntities;
            }
        }

        NoKeyNotifierList<IRefEntityInfo> refEntities;
        [RefEntitiesValidator]
        public NoKeyNotifierList<IRefEntityInfo> RefEntities {
            get {
                if (refEntities == null) {
                    lock (this) {
                        if (refEntities == null) {
                            InitRefEntities();
                        }
                    }
                }
                return refEntities;
            }
        }

        NoKeyNotifierList<IBizPropertyInfo> properties;
        [PropertiesValidator]
        public NoKeyNotifierList<IBizPropertyInfo> Properties {
            get {
                if (properties == null) {
                    lock (this) {
                        if (properties == null) {
                            InitProperties();
                        }
                    }
                }
                return properties;
            }
        }

        /// <summary>
        /// Gathers abstracted link properties from the entity's own Properties and unions them with
        /// all link properties. Union drops duplicates, so a link found both ways is processed
        /// once. Only composed one-to-many relations count. Each qualifying relation becomes a new
        /// BizEntityInfo on the same form, whose own children are built only when its
        /// DetailEntities is read.
        /// </summary>
        private void InitDetailEntities() {
            detailEntities = new NoKeyNotifierList<IBizEntityInfo>(this, "detailEntities");
            try {
                // Events are paused while the list is filled. The finally block resumes them even
                // if a lookup throws partway through.
                detailEntities.BeginPauseEvent();
                List<ILinkPropertyInfo> additions = new List<ILinkPropertyInfo>();
                foreach (IPropertyInfo propertyInfo in this.TargetEntity.Properties) {
                    if (propertyInfo is ILinkPropertyInfo && (propertyInfo as ILinkPropertyInfo).IsAbstracted) {
                        additions.Add(propertyInfo as ILinkPropertyInfo);
                    }
                }
                foreach (ILinkPropertyInfo linkPropertyInfo in TargetEntity.GetAllLinkProperties().Union(additions)) {
                    IRelationInfo relationInfo = linkPropertyInfo.Relation;
                    if (relationInfo != null && relationInfo.RelationType == RelationType.OneToMany && relationInfo.IsCompose) {
                        // The source must match this wrapper's name exactly. For example, a
                        // composed one-to-many relation Order to OrderLine adds an OrderLine child
                        // only under the Order wrapper, and only if the engine holds OrderLine.
                        if (relationInfo.SourceEntityName == this.targetEntityName) {
                            if (!string.IsNullOrEmpty(relationInfo.DestinationEntityName) && engine.HasObject(relationInfo.DestinationEntityName)) {
                                IBizEntityInfo bizEntity = new BizEntityInfo(this.bizForm, relationInfo.DestinationEntityName);
                                detailEntities.Add(bizEntity);
                            }
                        }
                    }
                }
            }
            finally {
                detailEntities.EndPauseEvent();
            }
        }

        /// <summary>
        /// Keeps many-to-one relations that are not bidirectional. Unlike InitDetailEntities, it
        /// does not add abstracted links from Properties.
        /// </summary>
        private void InitRefEntities() {
            refEntities = new NoKeyNotifierList<IRefEntityInfo>(this, "refEntities");
            try {
                refEntities.BeginPauseEvent();
                foreach (ILinkPropertyInfo linkPropertyInfo in TargetEntity.GetAllLinkProperties()) {
                    IRelationInfo relationInfo = linkPropertyInfo.Relation;
                    if (relationInfo != null && relationInfo.RelationType == RelationType.ManyToOne && !relationInfo.IsBidirectional) {
                        RefEntityInfo refEntityInfo = new RefEntityInfo(this, linkPropertyInfo);
                        // A link whose opposite entity cannot be resolved is left out of the list.
                        if(refEntityInfo.TargetEntity != null)
                            refEntities.Add(refEntityInfo);
                    }
                }
            }
            finally {
                refEntities.EndPauseEvent();
            }
        }

        /// <summary>
        /// Link properties are skipped here because they appear through DetailEntities and
        /// RefEntities instead.
        /// </summary>
        private void InitProperties() {
            properties = new NoKeyNotifierList<IBizPropertyInfo>(this, "properties");
            try {
                properties.BeginPauseEvent();
                foreach (IPropertyInfo propertyInfo in this.TargetEntity.GetAllProperties()) {
                    if (!(propertyInfo is ILinkPropertyInfo)) {
                        BizPropertyInfo bizProperty = new BizPropertyInfo(this, propertyInfo);
                        properties.Add(bizProperty);
                    }
                }
            }
            finally {
                properties.EndPauseEvent();
            }
        }

        #region IMetadataWrapper
        /// <summary>
        /// Always holds a single name, the current target entity name, including a name set through
        /// the TargetEntity setter.
        /// </summary>
        public string[] TargetMetadataNames {
            get {
                return new string[] { this.targetEntityName };
            }
        }
        #endregion

        #region IBizPreStrField
        /// <summary>
        /// Stored in the target entity's ExtData under "S_BizPreStr", with no change notification.
        /// </summary>
        public string BizPreStr {
            get {
                return this.TargetEntity.ExtData.GetValue("S_BizPreStr");
            }
            set {
                this.TargetEntity.ExtData.SetValue("S_BizPreStr", value);
            }
        }

        #endregion
    }

    /// <summary>
    /// Wraps one many-to-one link property of a form entity, and reads its flags and business
    /// dimension from the link's ExtData.
    /// </summary>
    public class RefEntityInfo : ValueChangeNotifier, IRefEntityInfo {
        /// <summary>
        /// Subscribes to the link's alias changes, removing the handler first so it is attached
        /// only once, then fills the auth-control flag and the user-defined flag.
        /// </summary>
        public RefEntityInfo(BizEntityInfo bizEntity, ILinkPropertyInfo propertyInfo) {
            this.bizEntity = bizEntity;
            this.engine = bizEntity.Engine;
            this.targetProperty = propertyInfo;
            if (targetProperty != null) {
                if (targetProperty.Alias != null) {
                    ((IValueChangeNotifier)targetProperty.Alias).MapChanged -= RefEntityInfoAlias_MapChanged;
                    ((IValueChangeNotifier)targetProperty.Alias).MapChanged += RefEntityInfoAlias_MapChanged;
                }
            }
            isAuthControl = this.targetProperty.ExtData.HasExtendData("S_AuthControl", "true");
            this.Initialize();
        }

        private void RefEntityInfoAlias_MapChanged(object sender, MapChangedEventArgs e) {
            this.FireMapChanged(sender, e);
        }

        /// <summary>
        /// True when the link property is declared on the entity this form entity wraps, compared
        /// by full name; false when the property's owning entity is another one.
        /// </summary>
        private void Initialize() {
            isUserDefine = this.targetProperty.Entity.FullName == this.bizEntity.TargetEntity.FullName;
        }

        BizEntityInfo bizEntity;
        public BizEntityInfo BizEntity { get { return bizEntity; } }
        IMetadataEngine engine;
        ILinkPropertyInfo targetProperty;
        public string Name { get { return this.targetProperty.Name; } set {
            string oldValue = this.targetProperty.Name;
            this.targetProperty.Name = value;
            if (NotifyEnabled) OnPropertyChanged("Name", oldValue, value);
        } }

        public IMultilingualField Alias { get { return this.targetProperty.Alias; } set { this.targetProperty.Alias = value; } }

        bool isUserDefine;
        public bool IsUserDefine { get { return isUserDefine; } }

        public bool IsOverride { get { return this.targetProperty.IsOverride; } }

        /// <summary>
        /// The opposite end of the link. When it is null, InitRefEntities drops this reference.
        /// </summary>
        public IPersistentEntityInfo TargetEntity { get { return this.targetProperty.OppositeEntity; } }

        string bizDimension;
        /// <summary>
        /// Reads the name again from ExtData key "BizDimension". If it differs from the last read,
        /// the cached dimension is dropped. Example: the stored value changes from "A" to "B", the
        /// getter sees "A" not equal to "B", clears bizDim, and the next BizDim read resolves "B".
        /// </summary>
        public string BizDimName {
            get {
                string oldValue = this.bizDimension;
                this.bizDimension = this.targetProperty.ExtData.GetValue("BizDimension");
                if (oldValue != this.bizDimension) this.bizDim = null;
                return this.bizDimension;
            }
            set {
                string oldValue = this.bizDimension;
                // Only ExtData is written here. The field is updated at the next get, which is
                // also where the cached dimension gets invalidated.
                this.targetProperty.ExtData.SetValue("BizDimension", value);
                if (NotifyEnabled) OnPropertyChanged("BizDimName", oldValue, value);
            }
        }
        IBizDimensionInfo bizDim;
        public IBizDimensionInfo BizDim {
            get {
                // The BizDimName call refreshes bizDimension before it is used for the lookup. A
                // failed TryGetObject leaves the cache null, so the lookup is tried again on each
                // read. When the name is empty, that refresh has already cleared any dimension
                // cached for an earlier name, so null is returned.
                if (!string.IsNullOrEmpty(this.BizDimName))
                    if (bizDim == null)
                        bizDim = engine.TryGetObject<IBizDimensionInfo>(this.bizDimension);
                return bizDim;
            }
        }

        bool isAuthControl;
        /// <summary>
        /// Same storage scheme as IsMasterEntity, but on the link property's ExtData under
        /// "S_AuthControl": the key is present with "true" when set and removed when cleared.
        /// </summary>
        public bool IsAuthControl {
            get {
                isAuthControl = this.targetProperty.ExtData.HasExtendData("S_AuthControl", "true");
                return isAuthControl;
            }
            set {
                bool oldValue = isAuthControl;
                if (value)
                    this.targetProperty.ExtData.SetValue("S_AuthControl", "true");
                else
                    this.targetProperty.ExtData.RemoveByKey("S_AuthControl");
                if (NotifyEnabled) OnPropertyChanged("IsAuthControl", oldValue, value);
            }
        }
    }
}
