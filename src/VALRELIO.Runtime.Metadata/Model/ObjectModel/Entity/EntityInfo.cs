/*
 * Describes one root metadata entity: its name, a type code, an optional key object and an owned
 * list of property descriptors. Property lookups all run through that list: by name through the
 * indexer, as a cached array, or by a walk that stops early, which FindByExtendMap uses to match
 * extension data. The setters share one pattern: when NotifyEnabled is on, the old value is read
 * before the field changes, so OnPropertyChanged receives both values. Equality and hashing rest
 * on the runtime type and FullName.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation.Validators;
using System;
using System.Collections;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.Entity
{
	[RootMetadataObject("entity", RootObjectType.Entity), XStreamAlias("entity")]
	public class EntityInfo : AbstractRootMetadataObject, IEntityInfo
	{
		#region Properties & Fields
        /// <summary>
        /// Hides the base Name only to attach these validator attributes. Storage and behaviour
        /// stay in the base class.
        /// </summary>
        [IdentificationStringValidator, NotNullOrEmptyValidator,
	        MetadataRootObjectNameValidator(RootObjectType.Any), IdentificationStringCSKeywordValidator]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		public override RootObjectType ObjectType
		{
			get { return RootObjectType.Entity; }
		}

		private string typeCode;

        protected const string BASE_ENTITY_FULL_NAME = "VALRELIO.Runtime.Metadata.BaseEntity";

        protected const string VALRELIO_ENTITY_FULL_NAME = "VALRELIO.Runtime.Metadata.VALRELIOEntity";

        public string TypeCode
        {
            get { return typeCode; }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value must be captured before assignment. With notifications off,
                    // the field is set without any event.
                    string oldValue = TypeCode;
                    typeCode = value;
                    OnPropertyChanged("TypeCode", oldValue, value);
                }
                else
                {
                    typeCode = value;
                }
            }
        }

		/// <summary>
		/// 实体主键部分
		/// </summary>
		private EntityKeyInfo entityKey;

		/// <summary>
		/// The setter casts to EntityKeyInfo, so another IEntityKeyInfo implementation throws
		/// InvalidCastException, while null passes the cast. OnOwnerAwareFieldChanged runs in both
		/// branches, so the owner link is updated even when notifications are off.
		/// </summary>
		[ObjectValidator]
		public virtual IEntityKeyInfo EntityKey
		{
			get { return entityKey; }
			set
			{
				if (NotifyEnabled)
				{
				    var oldValue = entityKey;
				    entityKey = (EntityKeyInfo) value;
	                OnOwnerAwareFieldChanged(entityKey, value, "entityKey");
					OnPropertyChanged("EntityKey", oldValue, value);
				}
				else
				{
                    entityKey = (EntityKeyInfo)value;
                    OnOwnerAwareFieldChanged(entityKey, value, "entityKey");
				}
			}
		}

		/// <summary>
		/// 属性部分
		/// </summary>
		private MetadataList<IPropertyInfo> properties;

		[MetadataListValidator]
		public MetadataList<IPropertyInfo> Properties
		{
			get { return properties; }
		}
		#endregion

		#region 构造器
		/// <summary>
		/// 无参构造器
		/// </summary>
		public EntityInfo()
		{
			// The list is created with this entity as owner under the field name "properties", so
			// a new entity always has an empty, non-null list.
			properties = new MetadataList<IPropertyInfo>(this, "properties");
		}
		#endregion

        #region Find Methods

        /// <summary>
        /// Returns the first property, in list order, whose ExtData matches, or null when none
        /// does. A null value only requires the key to be present; otherwise key and value must
        /// both match. The lambda returns false on the first hit to stop ForeachProperties.
        /// </summary>
        public IPropertyInfo FindByExtendMap(string key, string value)
        {
            IPropertyInfo prop = null;
            ForeachProperties(p =>
            {
                bool isFound = false;
                if (value == null)
                    isFound = p.ExtData.HasExtendData(key);
                else
                    isFound = p.ExtData.HasExtendData(key, value);
                if (isFound)
                {
                    prop = p;
                    return false;
                }
                return true;
            });
            return prop;
        }

        public IPropertyInfo FindByExtendMap(string key)
        {
            return FindByExtendMap(key, null);
        }
        #endregion
        #region IEntityInfo Members

        /// <summary>
        /// Holds the array for GetAllProperties; XStreamOmitField keeps it out of the serialized
        /// form.
        /// </summary>
        [XStreamOmitField]
        private IPropertyInfo[] allProperties;

        public virtual IPropertyInfo[] GetAllProperties()
        {
            // The cache field is passed by reference with a factory that copies the owned list
            // into an array.
            return GetCacheValueIf(ref allProperties, () => properties.ToArray());
        }

        public virtual IPropertyInfo this[string propertyName]
        {
            get
            {
                // Contains is checked first, so an unknown name yields null instead of reaching
                // the list's name lookup.
                if (properties.Contains(propertyName))
                    return properties[propertyName];
                return null;
            }
        }

        protected virtual void FetchProperties(ICollection<IPropertyInfo> list, MetadataPredicate<IPropertyInfo> predicate)
        {
            properties.Fill(list, predicate);
        }

        /// <summary>
        /// A null predicate does nothing. Otherwise the walk stops as soon as the predicate returns
        /// false.
        /// </summary>
        protected virtual void ForeachProperties(MetadataPredicate<IPropertyInfo> predicate)
        {
            if (predicate == null)
                return;
            foreach (IPropertyInfo prop in properties)
                if (!predicate(prop))
                    break;
        }

        /// <summary>
        /// Assignability is plain equality here: the same runtime type and the same FullName.
        /// </summary>
        public virtual bool IsAssignableFrom(IEntityInfo entity)
		{
		    return Equals(entity);
        }

        #endregion

        #region Equals & GetHashCode
        public override int GetHashCode()
        {
            string fullName = FullName;
            // Hashes FullName to line up with Equals; a null FullName falls back to the base hash.
            return fullName != null ? fullName.GetHashCode() : base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(obj, this))
                return true;
            if (obj is IEntityInfo)
            {
                var entity = (IEntityInfo)obj;
                // A derived entity type with the same FullName is not equal, because the runtime
                // types must match exactly.
                if (entity.GetType() != GetType())
                    return false;
                return FullName == entity.FullName;
            }
            return false;
        }
        #endregion
    }
}
