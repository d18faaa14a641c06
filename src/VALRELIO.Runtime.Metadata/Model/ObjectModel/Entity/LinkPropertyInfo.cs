/*
 * Describes a property that links its entity to another through a named relation and maps to one
 * table column. The relation is stored by name and resolved lazily through the owning entity's
 * metadata engine. The resolved object is cached until the name or the relation is set. Whether
 * this instance is the relation's source property, decided by reference comparison, drives
 * OppositeEntity, OppositeProperty and IsCollection. Multilingual support is fixed off, updates
 * are fixed on, and nullability has its own field.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;

using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Model.Entity
{
	[XStreamAlias("linkProperty")]
    [LinkPropertyAbstractRelationConstainAbstractEntityValidator]
    public class LinkPropertyInfo : PropertyInfo, ILinkPropertyInfo, IColumnMappingPropertyDescriptor
	{
        /// <summary>
        /// Hides the base Name only to attach the link-property validators.
        /// </summary>
        [PropertyNameExistValidator, IdentificationStringCSKeywordValidator, PropertyNameNhibernateKeywordValidator, NotNullOrEmptyValidator, IdentificationStringValidator]
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

	    #region ILinkPropertyInfo Members

		public bool IsAbstracted
		{
		    get { return Relation != null && Relation.IsAbstracted; }
		}

		public bool IsOverride
		{
		    get
		    {
		        // Starts at the parent entity, not the owning one, and climbs ParentEntity until
		        // some ancestor holds a same-named ILinkPropertyInfo. The climb ends at the first
		        // ancestor that is not a PersistentEntityInfo, and a non-persistent owner gives
		        // false.
		        var entity = Entity as PersistentEntityInfo;
		        if (entity != null)
		        {
		            entity = entity.ParentEntity as PersistentEntityInfo;
		            while (entity != null)
		            {
		                IPropertyInfo prop = entity[this.Name];
		                if (prop != null && prop is ILinkPropertyInfo)
		                    return true;

		                entity = entity.ParentEntity as PersistentEntityInfo;
		            }
		        }
		        return false;
		    }
		}

		/// <summary>
		/// 所属实体
		/// </summary>
		public new IPersistentEntityInfo Entity
		{
			get { return (IPersistentEntityInfo)base.Entity; }
		}

		/// <summary>
		/// 关系名<br/>
		/// 属性类型为OneToMany时:表示同一个关系的OneToMany在Many方。<br/>
		/// 属性类型为ManyTo*时:表示同一个关系的OneToMany在One方
		/// </summary>
		private string relationName;

		public string RelationName
		{
			get { return relationName; }
			set
			{
				// Setting the same name is a no-op, so the cached relation survives. Any change
				// clears the cache so Relation looks up the new name on its next read.
				if (relationName == value)
					return;

				if (NotifyEnabled)
				{
					string oldValue = RelationName;
					relationName = value;
					relationship = null;
					OnPropertyChanged("RelationName", oldValue, value);
				}
				else
				{
					relationName = value;
					relationship = null;
				}
			}
		}


        [XStreamOmitField]
		private IRelationInfo relationship;

		public IRelationInfo Relation
		{
			get
			{
				if (relationship != null)
					return relationship;
				// Resolution needs a non-empty name, an Owner and an engine. If any is missing,
				// null is returned without caching, so a later read tries again. The entity must
				// implement IMetadataEngineAware, or the cast throws.
				if (string.IsNullOrEmpty(relationName))
					return null;
				if (this.Owner == null)
					return null;
                
				Engine.IMetadataEngine engine = ((IMetadataEngineAware)this.Entity).Engine;
				if (engine == null)
					return null;

			    relationship = (IRelationInfo) engine.GetObject(relationName);
				return relationship;
			}
			set
			{
				// Compares against the cached field, not the lazily resolved relation. Assigning a
				// relation writes its FullName into relationName; null clears both.
				if (Equals(relationship, value))
					return;
				if (NotifyEnabled)
				{
				    var oldValue = Relation;
					relationship = value;
					if (relationship != null)
						relationName = value.FullName;
					else
						relationName = null;
					OnPropertyChanged("Relation", oldValue, value);
				}
				else
				{
					relationship = value;
					if (relationship != null)
						relationName = value.FullName;
					else
						relationName = null;
				}
			}
		}

		/// <summary>
		/// 关系对应的另外一方的实体
		/// </summary>
		public IPersistentEntityInfo OppositeEntity
		{
			get
			{
			    // Needs a resolvable Relation, or the access throws NullReferenceException. On the
			    // source side the destination entity is the opposite one; otherwise it is the
			    // source.
			    IRelationInfo rela = Relation;
				if (IsSource)
					return rela.DestinationEntity;
				return rela.SourceEntity;
			}
			set
			{
                IRelationInfo rela = Relation;
				if (IsSource)
					rela.DestinationEntity = value;
				else
					rela.SourceEntity = value;
			}
		}

		/// <summary>
		/// 关系对应的另外一方的属性
		/// </summary>
		public ILinkPropertyInfo OppositeProperty
		{
			get
			{
			    IRelationInfo rela = Relation;
				if (IsSource)
					return rela.DestinationProperty;
				return rela.SourceProperty;
			}
			set
			{
                // Only the given property's Name is stored on the relation, so value must not be
                // null.
                IRelationInfo rela = Relation;
				if (IsSource)
					rela.DestinationPropertyName = value.Name;
				else
					rela.SourcePropertyName = value.Name;
			}
		}

		/// <summary>
		/// 映射表的字段名,若属性指定了关系名,就对应以下两者中的一个<br/>
		/// 属性类型为OneToMany时:表示关系指向的对应多一方实体的映射表字段名<br/>
		/// 属性类型为ManyTo*时:表示关系指向的对应一方实体的映射表字段名
		/// </summary>
		[LinkPropertyColumnNameNotEmptyValidator,
		LinkPropertyColumnNameLengthValidator,
		LinkPropertyColumnNameValidator,
		LinkPropertyColumnNameSuffixValidator,
		PropertyExistSameColumnNameValidator,
        ManyEntityToTableFlagColumnValidator, NameUpperValidator]
        [IdentificationStringDBKeywordValidator,IdentificationStringValidator]
		public string ColumnName
		{
			get { return columnName; }
			set
			{
				if (NotifyEnabled)
				{
					string oldValue = columnName;
					columnName = value;
					OnPropertyChanged("ColumnName", oldValue, value);
				}
				else
				{
					columnName = value;
				}
			}
		}

		#endregion

		/// <summary>
		/// 映射表的字段名
		/// </summary>
		private string columnName;

		/// <summary>
		/// 该关系是否为一对一组合
		/// </summary>
		public bool IsCompose
        {
            // Reads straight through to Relation, which must resolve.
            get { return Relation.IsCompose; }
		}

		/// <summary>
		/// 该属性是否为关系来源属性
		/// </summary>
		public bool IsSource
		{
			get
			{
				IRelationInfo rel = Relation;
				ILinkPropertyInfo prop = rel.SourceProperty;
				// Casting both sides to object forces reference identity, so only this exact
				// instance counts as the source.
				return (object)prop == (object)this;
			}
		}

		#region 构造器
		/// <summary>
		/// 无参构造器
		/// </summary>
		public LinkPropertyInfo()
		{
			// Writes the base property directly, because the override below throws on set.
			base.IsMultilingual = false;
		}
		#endregion

		#region 同父类名称、数据类型、ClrName、DBColName相关方法
		/// <summary>
		/// Always false, and assigning throws NotSupportedException.
		/// </summary>
		public override bool IsMultilingual
		{
            get { return false;  }
			set { throw new System.NotSupportedException(); }
		}

	    public override bool IsUpdateable
	    {
	        get { return true;  }
	    }

		public override bool IsNullable
		{
            get { return nullable;}
			set
			{
				if (NotifyEnabled)
				{
				    bool oldValue = nullable;
					nullable = value;
					OnPropertyChanged("IsNullable", oldValue, value);
				}
				else
				{
					nullable = value;
				}
			}
		}

        /// <summary>
        /// 属性是否是多值属性
        /// </summary>
	    public bool IsCollection
        {
	        // A OneToMany relation whose SourceProperty is this instance gives true. Its
	        // destination property, or any other relation type, gives false.
	        get { return (Relation.RelationType == RelationType.OneToMany && IsSource); }
	    }

		#endregion

        #region Member
        private bool nullable;

	    #endregion

        #region IColumnMappingPropertyDescriptor Members

        IPropertyInfo IColumnMappingPropertyDescriptor.Property
        {
            // The link property serves as its own column descriptor.
            get { return this; }
        }
        #endregion
    }
}
