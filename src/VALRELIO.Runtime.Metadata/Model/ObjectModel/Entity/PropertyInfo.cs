/*
 * Describes one property of a metadata entity, with change notification on its settable fields.
 * The owning entity is looked up from the parent on demand, and the key flags come from that
 * entity's key. Equality and hashing are keyed on the property name.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;


namespace VALRELIO.Runtime.Metadata.Model.Entity
{
	[XStreamAlias("genericProperty")]
	public class PropertyInfo : AbstractMetadataObject, IPropertyInfo
	{
		#region Properties & Fields
        [NotNullOrEmptyValidator, IdentificationStringCSKeywordValidator,
        PropertyNameExistValidator, IdentificationStringValidator]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

        /// <summary>
        /// 属性数据类型
        /// </summary>
		private DataType dataType;

		[PropertyIsMultilingualValidator, ObjectValidator]
		public DataType DataType
		{
			get { return dataType; }
			set
			{
				if (NotifyEnabled)
				{
					// The old value is read before assignment so both change reports receive the
					// prior value.
					DataType _oldValue = this.DataType;
					dataType = value;
					OnOwnerAwareFieldChanged(_oldValue, value, "dataType");
					this.OnPropertyChanged("DataType", _oldValue, value);
				}
				else
				{
                    // The owner-aware change is still reported with notification off; only the
                    // PropertyChanged event is suppressed.
                    DataType _oldValue = this.DataType;
					dataType = value;
					OnOwnerAwareFieldChanged(_oldValue, value, "dataType");
				}
			}
		}


        private bool isMultilingual;


	    public virtual bool IsMultilingual
		{
            get { return this.isMultilingual; }
			set
			{
				if (NotifyEnabled)
				{
					bool oldValue = IsMultilingual;
					isMultilingual = value;
					OnPropertyChanged("IsMultilingual", oldValue, value);
				}
				else
				{
					isMultilingual = value;
				}
			}
		}

	    public IEntityInfo Entity
	    {
	        // Not cached: resolved from the parent on every read.
	        get { return MetadataUtils.GetParent<IEntityInfo>(this); }
	    }

	    public virtual bool IsUpdateable
	    {
	        get { return false; }
	    }

        public virtual bool IsNullable
        {
            get { return true; }
            // Nullability is fixed at true here; any assignment throws NotSupportedException.
            set { throw new System.NotSupportedException(); }
        }

	    public bool IsKey
	    {
            get
            {
                IEntityInfo entity = this.Entity;
                if (entity == null)
                    return false;
                IEntityKeyInfo entityKey = entity.EntityKey;
                string name = Name;
                if (entityKey == null)
                    return false;
                // A single key matches by exact, case-sensitive name; otherwise a composite key is
                // asked, e.g. a key over Id and Code marks both properties as keys.
                if (entityKey.PropertyName == name)
                    return true;
                return (entityKey is ICompositeEntityKeyInfo && (entityKey as ICompositeEntityKeyInfo).Contains(name));
            }
	    }

	    public bool IsAutoGenerate
	    {
            get
            {
                // A true IsKey has already shown that Entity and its EntityKey are non-null, which
                // the line below relies on.
                if (!IsKey)
                {
                    return false;
                }
                return Entity.EntityKey.GenerateType == GenerateType.Auto;

            }
        }
		#endregion

		#region 构造器
		/// <summary>
		/// 无参构造器
		/// </summary>
		public PropertyInfo()
		{
		}
		#endregion

		#region Equals & GetHashCode
		public override int GetHashCode()
		{
            // A null or empty name gives no identity, so the base hash is used instead.
            if (string.IsNullOrEmpty(this.Name))
				return base.GetHashCode();
			return Name.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			if (obj == null)
				return false;
			if (!(obj is IPropertyInfo))
				return false;

			var name = ((IPropertyInfo)obj).Name;
			// A null own name never matches another instance.
			return Name != null && Name.Equals(name);
		}
		#endregion
	}
}
