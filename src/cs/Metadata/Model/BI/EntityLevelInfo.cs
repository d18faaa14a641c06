/*
 * Maps a BI dimension level onto a persistent entity. The names (SourceName, SourceValue,
 * SourceKey, ParentPropertyName, ChildPropertyName) are plain strings. The entity and property
 * objects they point to are cached in fields marked XStreamOmitField and resolved lazily. Entity
 * is looked up through the engine of the nearest IMetadataEngineAware parent, and each property
 * getter then searches that entity's persistent properties by name through GetPropertyInfo. A
 * setter that changes a name clears the matching cache, so the next read resolves again; changing
 * SourceName also resets the dependent names.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 基于实体的级层信息。
    /// </summary>
    [XStreamAlias("entityLevelInfo")]
    public class EntityLevelInfo : DimTableMapping, IEntityLevelInfo {

        #region 字段定义

        /// <summary>
        /// Warehouse field names used only by parent-child dimensions; unlike the cache fields
        /// below, these carry no XStreamOmitField attribute.
        /// </summary>
        private string dwParentKey = null;
        private string dwChildKey = null;
        private string parentPropertyName = null;
        private string childPropertyName = null;
        
        #region [XStreamOmitField]

        /// <summary>
        /// 映射实体信息。
        /// </summary>
        [XStreamOmitField]
        private IPersistentEntityInfo entity = null;

        /// <summary>
        /// 映射属性信息。
        /// </summary>
        [XStreamOmitField]
        private IPersistentPropertyInfo sourceProperty = null;

        /// <summary>
        /// 映射键属性信息。
        /// </summary>
        [XStreamOmitField]
        private IPersistentPropertyInfo keyProperty = null;

        /// <summary>
        /// 父级属性信息。
        /// </summary>
        [XStreamOmitField]
        private IPersistentPropertyInfo parentProperty = null;

        /// <summary>
        /// 子级属性信息。
        /// </summary>
        [XStreamOmitField]
        private IPersistentPropertyInfo childProperty = null;

        #endregion

        #endregion

        /// <summary>
        /// 获取或设置实体信息。
        /// </summary>
        [NotNullOrEmptyValidator]
        public new string SourceName {
            get { return base.SourceName; }
            set {
                string oldValue = base.SourceName;
                base.SourceName = value;
                // Caches are kept when the same name is assigned again; only a real change resets
                // the entity and everything resolved from it.
                if (oldValue != base.SourceName) {
                    this.ParentPropertyName = null;
                    this.ChildPropertyName = null;
                    // Assigning through the SourceValue setter rather than the field also clears
                    // sourceProperty there.
                    this.SourceValue = null;
                    // SourceKey itself is kept, but its resolved property belonged to the old
                    // entity, so it is dropped and resolved against the new one.
                    this.keyProperty = null;
                    // Cleared last so the next Entity read looks up the new SourceName.
                    this.entity = null;
                }
            }
        }

        /// <summary>
        /// 获取或设置映射属性信息。
        /// </summary>
        [NotNullOrEmptyValidator]
        public new string SourceValue {
            get { return base.SourceValue; }
            set {
                string oldValue = base.SourceValue;
                base.SourceValue = value;
                if (oldValue != base.SourceValue) {
                    this.sourceProperty = null;
                }
            }
        }

        /// <summary>
        /// 获取是否可视。
        /// </summary>
        public new bool Visible {
            get {
                // Parent-child levels report visible whatever base.Visible holds; since this
                // property hides the base one with new, callers holding a base-typed reference
                // still read base.Visible.
                if (this.IsParentChildLevel) {
                    return true;
                }
                return base.Visible;
            }
        }

        /// <summary>
        /// 获取实体信息。
        /// </summary>
        public IPersistentEntityInfo Entity {
            get {
                if(this.entity == null) {
                    // Double-checked lock on this instance. The entity stays null, and the lookup
                    // is retried on the next read, when SourceName is blank, when there is no
                    // engine-aware parent, or when the engine returns an object that is not an
                    // IPersistentEntityInfo.
                    lock(this) {
                        if(this.entity == null && !string.IsNullOrWhiteSpace(this.SourceName)) {
                            IMetadataEngineAware mea = this.GetParent<IMetadataEngineAware>();
                            if(mea != null) {
                                this.entity = mea.Engine.TryGetObject(this.SourceName) as IPersistentEntityInfo;
                            }
                        }
                    }
                }
                return this.entity;
            }
        }
        
        /// <summary>
        /// 获取映射值属性信息。
        /// </summary>
        public IPersistentPropertyInfo ValueProperty {
            get {
                if(this.sourceProperty == null) {
                    lock(this) {
                        // There is no inner null check here, but GetPropertyInfo returns the
                        // cached argument unchanged when another thread filled it first.
                        this.sourceProperty = this.GetPropertyInfo(this.SourceValue,this.sourceProperty);
                    }
                }
                return this.sourceProperty;
            }
        }

        /// <summary>
        /// 获取映射键属性信息。
        /// </summary>
        public IPersistentPropertyInfo KeyProperty {
            get {
                if (this.keyProperty == null) {
                    lock (this) {
                        if (this.keyProperty == null) {
                            // SourceKey comes from the base mapping and is resolved against the
                            // same entity as SourceValue.
                            this.keyProperty = this.GetPropertyInfo(this.SourceKey, this.keyProperty);
                        }
                    }
                }
                return this.keyProperty;
            }
        }

        /// <summary>
        /// 获取或设置数据仓库父子键(层次条码):存储父级临时值的数据仓库的字段名称。仅父子维度使用,与父级描述属性名等均配合使用。
        /// </summary>
        public string DwParentKey { 
            get {

                return this.dwParentKey; 
            }
            set {
                // Old and new values are passed to listeners only while notification is on;
                // otherwise the field is simply overwritten.
                if (NotifyEnabled) {
                    string oldValue = this.dwParentKey;
                    this.dwParentKey = value;
                    OnPropertyChanged("DwParentKey", oldValue, value);
                } else {
                    this.dwParentKey = value;
                }

            }
        }

        /// <summary>
        /// 获取或设置数据仓库子级键：存储子级临时值的数据仓库的字段名称。仅父子维度使用。
        /// </summary>
        public string DwChildKey { 
            get { 
                return this.dwChildKey; 
            }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.dwChildKey;
                    this.dwChildKey = value;
                    OnPropertyChanged("DwChildKey", oldValue, value);
                } else {
                    this.dwChildKey = value;
                }

            }
        }

        /// <summary>
        /// 获取一值指示当前层次是否为父子级层次(父子级层次是不显示级层的层次)。
        /// </summary>
        public bool IsParentChildLevel { 
            get {
                // Uses the nearest IDimInfo parent, so a level that is not attached to a dimension
                // is never treated as parent-child.
                IDimInfo dim = this.GetParent<IDimInfo>();
                if (dim == null) {
                    return false; 
                }
                return dim.DimType == DimType.EntityWithPaternity;
            }
        }

        /// <summary>
        /// 获取或设置当前层次的父级字段。
        /// </summary>
        public string ParentPropertyName {
            get { return this.parentPropertyName; }
            set {
                string oldValue = this.parentPropertyName;
                this.parentPropertyName = value;
                // The cache is reset only on a real change, but the notification below is raised
                // even when the same value is assigned.
                if (oldValue != this.parentPropertyName) {
                    this.parentProperty = null;
                }
                if (NotifyEnabled) {
                    OnPropertyChanged("ParentPropertyName", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 获取或设置当前层次的子级字段。    
        /// </summary>
        public string ChildPropertyName { 
            get { return this.childPropertyName; }
            set {
                string oldValue = this.childPropertyName;
                this.childPropertyName = value;
                if (oldValue != this.childPropertyName) {
                    this.childProperty = null;
                }
                if (NotifyEnabled) {
                    OnPropertyChanged("ChildPropertyName", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 获取当前层次的父级字段的属性信息。
        /// </summary>
        public IPersistentPropertyInfo ParentProperty { 
            get {
                if (this.parentProperty == null) {
                    lock (this) {
                        // Same pattern as ValueProperty: the lock serializes resolution, and
                        // GetPropertyInfo's first check acts as the second null check.
                        this.parentProperty = this.GetPropertyInfo(this.ParentPropertyName, this.parentProperty);
                    }
                }
                return this.parentProperty; 
            }
        }

        /// <summary>
        /// 获取当前层次的子级字段的属性信息。
        /// </summary>
        public IPersistentPropertyInfo ChildProperty {
            get {
                if (this.childProperty == null) {
                    lock (this) {
                        // Resolves against Entity, so it yields null until SourceName names an
                        // entity the engine can find.
                        this.childProperty = this.GetPropertyInfo(this.ChildPropertyName, this.childProperty);
                    }
                }
                return this.childProperty; 
            }
        }

        //将属性名转换成实体的属性信息
        private IPersistentPropertyInfo GetPropertyInfo(string propertyName, IPersistentPropertyInfo property) {

            // An already resolved property is returned as is, without checking it against the
            // current name; the setters are what keep it in step by nulling the cache.
            if (property != null) {
                return property;
            }
            IPersistentPropertyInfo spi = null;

            // Reading Entity here may trigger the lazy entity lookup.
            if (this.Entity == null) {
                return null;
            }
            if (string.IsNullOrWhiteSpace(propertyName)) {
                return null;
            }

            IPersistentPropertyInfo[] allPPIs = this.Entity.GetAllPersistentProperties();
            if (allPPIs == null || allPPIs.Length == 0) {
                return null;
            }

            // Linear search for the first non-null property whose Name equals the given name under
            // string ==, which is exact and case-sensitive. For example, with properties "Id" and
            // "Name", asking for "name" finds nothing.
            foreach (var ppi in allPPIs) {
                if (ppi != null && ((IMetadataObject)ppi).Name == propertyName) {
                    spi = ppi;
                    break;
                }
            }
            // Null when no property matches, so the caller's cache stays null and the search runs
            // again on the next read.
            return spi;
        }

    }//type_end
}
