/*
 * Holds an entity's key as an ordered list of property names plus a generation type. The
 * single-key view, PropertyName, is just the first name in the list. The explicit
 * ICompositeEntityKeyInfo members expose the whole list and raise list-change events. The owning
 * entity is found through the parent chain, and KeyProperty resolves the first key name against it
 * and caches the result.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.Entity
{
	[XStreamAlias("entityKey")]
	public class EntityKeyInfo : AbstractMetadataObject, ICompositeEntityKeyInfo
	{
		#region Properties & Fields

	   
	    private List<string> properties;

		private GenerateType generateType;


        int ICompositeEntityKeyInfo.PoroertyCount
		{
			get { return properties.Count; }
		}

        bool ICompositeEntityKeyInfo.Contains(string propertyName)
        {
            return properties.Contains(propertyName);
        }
		
        IList<string> ICompositeEntityKeyInfo.Properties
		{
			get { return properties; }
		}

        void ICompositeEntityKeyInfo.AddProperty(string propertyName)
        {
			if (NotifyEnabled)
			{
				properties.Add(propertyName);
				
				// The event reports the new item's index, Count - 1 after the add. Duplicate names
				// are not rejected.
				this.OnListChanged(ActionType.Add, properties.Count - 1, null, propertyName);
			}
			else
			{
				properties.Add(propertyName);
			}
		}

        void ICompositeEntityKeyInfo.RemoveProperty(string propertyName)
        {
			// The index is taken before removal so the event can report where the name was. An
			// absent name skips the event, and the Remove call then changes nothing.
			int index = properties.IndexOf(propertyName);
			
			if (NotifyEnabled && index != -1)
			{
				properties.Remove(propertyName);

                this.OnListChanged(ActionType.Remove, index, propertyName, null);
            }
			else
			{
				properties.Remove(propertyName);
			}
		}

        [XStreamOmitField]
        private IPropertyInfo keyProperty;

        /// <summary>
        /// Needs a parent entity. The result follows the entity's property order, not the key
        /// order: keys [B, A] over properties A, B, C give A, B. Names with no matching property
        /// are dropped.
        /// </summary>
        IPropertyInfo[] ICompositeEntityKeyInfo.KyeProperties
		{
			get
			{
                IList<string> propNames = properties;
				List<IPropertyInfo> props = new List<IPropertyInfo>(propNames.Count);
				IEntityInfo entity = Entity;
				foreach (IPropertyInfo p in entity.GetAllProperties())
				{
					if (propNames.Contains(p.Name))
						props.Add(p);
				}

				return props.ToArray();

            }
		}

		public GenerateType GenerateType
		{
			get { return generateType; }
			set
			{
				if (NotifyEnabled)
				{
					GenerateType _oldValue = this.GenerateType;
					generateType = value;
					this.OnPropertyChanged("GenerateType", _oldValue, value);
	
				}
				else
				{
					generateType = value;
				}
			}
		}

        [QueryPropertyValidator, EntityKeyExistValidator, PersistentPropertyValidator]
	    public string PropertyName
	    {
	        // An empty key list reads as null.
	        get { return properties.Count > 0 ? properties[0] : null; }
	        set
	        {
	            if (NotifyEnabled)
	            {
                    string oldValue = PropertyName;
                    // Overwrites slot 0, or appends when the list is empty, so any further
                    // composite names are left untouched.
                    if (properties.Count > 0)
                    {
                        properties[0] = value;
                    }
                    else
                    {
                        properties.Add(value);
                    }

                    OnPropertyChanged("PropertyName", oldValue, value);
	            }
	            else
	            {
                    if (properties.Count > 0)
                    {
                        properties[0] = value;
                    }
                    else
                    {
                        properties.Add(value);
                    }
	            }
	        }
	    }

		#endregion

		#region 构造器
		/// <summary>
		/// 无参构造器
		/// </summary>
		public EntityKeyInfo()
		{
			properties = new List<string>();
		}
		#endregion

		#region The class properties
        public IEntityInfo Entity
		{
			// Resolved on each read by walking up the parent chain to the nearest IEntityInfo.
			get { return MetadataUtils.GetParent<IEntityInfo>(this); }
		}

		public IPropertyInfo KeyProperty
		{
		    get
		    {
				IEntityInfo ety = Entity;
                if (ety == null)
                    return null;
                // Returns null with no parent entity. Otherwise the entity's indexer resolves
                // PropertyName, and the result is stored in keyProperty through the entity's
                // GetCacheValueIf.
                return ((EntityInfo)ety).GetCacheValueIf(ref keyProperty, () => ety[this.PropertyName]);
            }
		}
#endregion
	}
}
