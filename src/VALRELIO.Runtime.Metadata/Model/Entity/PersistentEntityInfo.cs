/*
 * Holds the metadata for a persistent entity: its properties, operations, events and rules, and
 * the database table it maps to. Entities form a single-inheritance chain, linked through a parent
 * name that the metadata engine resolves. Lookups such as the indexer, EntityKey and TableName
 * fall back to ancestors when this entity has no value of its own. The aggregated arrays and the
 * UseParentTable flag are built through GetCacheValueIf into fields marked XStreamOmitField. Most
 * setters raise changed notifications only when NotifyEnabled is set.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Service;
using VALRELIO.Runtime.Metadata.Validation.Validators.Common;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Core;


#endregion

namespace VALRELIO.Runtime.Metadata.Model.Entity
{
	/// <summary>
	/// Entity元数据信息。
	/// </summary>
	[XStreamAlias("persistentEntity")]
	[RootMetadataObject("persistentEntity", RootObjectType.Entity)]
	public class PersistentEntityInfo : EntityInfo, IPersistentEntityInfo, IServiceDescriptor
	{
		/// <summary>
		/// Own-level members only; inherited operations and events are merged in by
		/// GetAllOperations and GetAllEvents, which recurse through parents.
		/// </summary>
		private readonly MetadataList<IEventInfo> events;
		private readonly MetadataList<IOperationInfo> operations;
		private readonly MetadataList<IRuleInfo> rules;

		/// <summary>
		/// Fields marked XStreamOmitField hold derived arrays or resolved object references. On the
		/// serialized side they are backed by parentEntityName and tableName.
		/// </summary>
		[XStreamOmitField]
		private IEventInfo[] allEvents;
		[XStreamOmitField]
		private ILinkPropertyInfo[] allLinkProperties;
		[XStreamOmitField]
		private IPersistentPropertyInfo[] allLobPersistentProperties;
		[XStreamOmitField]
		private IOperationInfo[] allOperations;
		[XStreamOmitField]
		private IPersistentPropertyInfo[] allPersistentProperties;
		[XStreamOmitField]
		private IPropertyInfo[] allPropertiesWithAbstract;
		/// <summary>
		/// Allows descendants to share this entity's table; read by UseParentTable on every
		/// descendant.
		/// </summary>
		private bool allowSubUseMyTable;
		[XStreamOmitField]
		private IDataTableInfo dataTable;
		private bool isAbstracted;
		[XStreamOmitField]
		private IPersistentEntityInfo parentEntity;
		/// <summary>
		/// Persisted parent link. The parentEntity field beside it is only an in-memory reference,
		/// and the ParentEntityName getter supplies a default parent when this is empty.
		/// </summary>
		private string parentEntityName;
		private string tableName;
		[XStreamOmitField]
		private bool? useParentTable;
		[XStreamOmitField]
		private IPersistentEntityInfo[] childEntities;

		#region 构造函数

		/// <summary>
		/// 初始化PersistentEntityInfo类的新实例。
		/// </summary>
		public PersistentEntityInfo()
		{
			// Each list is created with this entity as owner and a list name. The fields are
			// readonly, so the same instances live as long as the entity.
			this.operations = new MetadataList<IOperationInfo>(this, "operations");
			this.events = new MetadataList<IEventInfo>(this, "events");
			this.rules = new MetadataList<IRuleInfo>(this, "rules");
		}

		#endregion

		/// <summary>
		/// 返回是否使用父类的表
		/// </summary>
		public bool UseParentTable
		{
			get
			{
				// True when some ancestor either uses its own parent's table or allows subclasses
				// to use its table. Example: A allows it, B derives from A and C from B; C asks B,
				// B asks A, A.AllowSubUseMyTable is true, so both B and C report true.
				return (bool)this.GetCacheValueIf(ref this.useParentTable,
					() => AncestorsAllowSubUseMyTable(this.ParentEntity));
			}
		}

		/// <summary>
		/// Walks up the chain one parent at a time and returns false once the chain runs out. Each
		/// ancestor's UseParentTable is itself cached and recursive.
		/// </summary>
		private bool AncestorsAllowSubUseMyTable(IPersistentEntityInfo entity)
		{
			if (null == entity) return false;
			if (entity.UseParentTable) return true;
			if (entity.AllowSubUseMyTable) return true;
			return AncestorsAllowSubUseMyTable(entity.ParentEntity);
		}

		#region IEntityInfo 成员

		/// <summary>
		/// 获取指定的属性，如果没有，则递归循环父实体。
		/// </summary>
		public override IPropertyInfo this[string propertyName]
		{
			get {
				// This entity's own property wins; otherwise the lookup goes to the parent's
				// indexer, which recurses upward until a match is found or the root returns null.
				return base[propertyName] ?? (ParentEntity == null ? (IPropertyInfo)null : ParentEntity[propertyName]); }
		}

        /// <summary>
        /// 取出所有属性(该方法会递归父实体)
        /// </summary>
        /// <param name="list">要填充的列表</param>
        /// <param name="predicate">筛选谓词</param>
        /// <param name="includeParent">是否包括父实体属性</param>
		public void FetchProperties(ICollection<IPropertyInfo> list, MetadataPredicate<IPropertyInfo> predicate, bool includeParent)
		{
			IPersistentEntityInfo parentEntity = this.ParentEntity;
			// Fetch all properties in current entity.
			base.FetchProperties(list, predicate);

			// Fetch all properties form parent entity;
			if (null != parentEntity)
			{
				if (includeParent)
				{
					parentEntity.FetchProperties(list, predicate, includeParent);
				}
			}
		}

        /// <summary>
        /// 遍历所有属性(该方法会递归父实体，所以Predicate就在这里处理了)
        /// </summary>
        /// <param name="predicate">遍历谓词</param>
        /// <param name="includeParent">是否包括父实体的属性</param>
		public void ForeachProperties(MetadataPredicate<IPropertyInfo> predicate, bool includeParent)
		{
			// A null predicate does nothing. Unlike FetchProperties, ancestors are visited first
			// (root-most first) and this entity's own properties last.
			if (null == predicate) return;
			IPersistentEntityInfo parentEntity = this.ParentEntity;

			// Fetch all properties form parent entity;
			if (null != parentEntity)
			{
				if (includeParent)
				{
					parentEntity.ForeachProperties(predicate, includeParent);
				}
			}
			base.ForeachProperties(predicate);
		}

		/// <summary>
		/// 判断指定的实体是否是当前对象或者是从当前对象直接或者间接继承的。
		/// </summary>
		/// <param name="entityInfo">要判断的实体。</param>
		/// <returns>如果指定的实体是和当前实体类型完全匹配或者是从当前实体类型直接
		/// 或者间接继承，则返回true，否则返回false。</returns>
		public override bool IsAssignableFrom(IEntityInfo entityInfo)
		{
			// Climbs from the given entity through its parents, comparing by reference. Example
			// with C→B→A: A.IsAssignableFrom(C) is true, C.IsAssignableFrom(A) is false. Null or
			// non-persistent input yields false.
			for (IPersistentEntityInfo typeInfo = entityInfo as IPersistentEntityInfo;
			     typeInfo != null;
			     typeInfo = typeInfo.ParentEntity)
			{
				if (typeInfo == this)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 获取或设置EntityKey。
		/// </summary>
		/// <value>The EntityKey.</value>
		[ObjectValidator]
		[EntityKeyRepeatValidator]
		[EntityKeyNotNullValidator]
		public override IEntityKeyInfo EntityKey
		{
			get
			{
				// Without an own key, the parent's EntityKey is used; a persistent parent applies
				// the same fallback, so the nearest ancestor key is found.
				IEntityKeyInfo key = base.EntityKey;
				if( key == null )
				{
					IEntityInfo parent = ParentEntity;
					if( parent != null ) key = parent.EntityKey;
				}

				return key;
			}
			set
			{
				base.EntityKey = value;
			}
		}

		#endregion

		#region 属性

		/// <summary>
		/// 获取或设置p_persistentEntity的内部名称,因为需要使用C#的保留字作为命名空间的一部分，所以必须有此特性。
		/// </summary>
		[MetadataRootObjectNameValidator(RootObjectType.Entity)]
		[EntityNameNhibernateKeywordValidator]
		[NotNullOrEmptyValidator]
		[IdentificationStringValidator]
		[IdentificationStringCSKeywordValidator]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		/// <summary>
		/// 获取持久实体的属性列表
		/// </summary>
		[LinkPropertyValidator]
		[PersistentEntityPropertiesValidator]
		[PropertyNameAndPropertyDataTypeEqualValidator]
		[MetadataListValidator]
		[ParentPropertyColumnsValidator]
		[RelationExistValidator]
		public new MetadataList<IPropertyInfo> Properties
		{
			// Redeclared only to attach validators. It returns this entity's own properties;
			// inherited ones come from GetAllProperties.
			get { return base.Properties; }
		}

		/// <summary>
		/// 获取继承当前entity的所有Entity集合(包括间接继承当前Entity的)
		/// </summary>
		public IPersistentEntityInfo[] InheritedEntities
		{
			get
			{
				// Scans every Entity root object in the engine and keeps those this entity is
				// assignable from, excluding itself, so indirect descendants are included. cancel
				// is never set, so all objects are visited.
				return this.GetCacheValueIf(ref this.childEntities, delegate {
					var result = new List<IPersistentEntityInfo>();
					this.Engine.VisitObjects (
						delegate(IRootMetadataObject rootObject, ref bool cancel) {
						IPersistentEntityInfo entity = (rootObject as IPersistentEntityInfo);
						if (this.IsAssignableFrom (entity) && entity != this) {
							result.Add(entity);
						}
					}, RootObjectType.Entity);
					return result.ToArray();
				});
			}
		}

		/// <summary>
		/// 获取当前对象中以及所有继承的父对象中的所有属性.
		/// Contains abstracted properties
		/// </summary>
		/// <returns></returns>
		public IPersistentPropertyInfo[] GetAllPersistentProperties()
		{
			// Name-keyed set: each name appears once, taking the closest definition to this
			// entity. The Cast cannot fail because the predicate admitted only
			// IPersistentPropertyInfo.
			return this.GetCacheValueIf(ref this.allPersistentProperties, () =>
				{
					//1. 获取当前实体自身的
					//2. 获取父实体的
					var set = new HashSet<IPropertyInfo>(new PropertyInfoComparer());
					this.FetchProperties(set, property => property is IPersistentPropertyInfo, true);
					return set.Cast<IPersistentPropertyInfo>().ToArray();
				});
		}

		/// <summary>
		/// 获取当前对象中以及所有继承的父对象中的所有属性.
		/// Contains abstracted properties
		/// </summary>
		/// <returns>返回所有属性</returns>
		public override IPropertyInfo[] GetAllProperties()
		{
			return this.GetCacheValueIf(ref this.allPropertiesWithAbstract, delegate {
					var set = new HashSet<IPropertyInfo>(new PropertyInfoComparer());
					// This overload is the protected override, which always includes parent
					// properties.
					this.FetchProperties(set, null);
					return set.ToArray();
				});
		}

		/// <summary>
		/// 获取当前对象中以及所有继承的父对象中的所有连接属性.
		/// </summary>
		/// <returns></returns>
		public ILinkPropertyInfo[] GetAllLinkProperties()
		{
			return this.GetCacheValueIf(ref this.allLinkProperties, () =>
				{
					var set = new HashSet<IPropertyInfo>(new PropertyInfoComparer());
					this.FetchProperties(set, property => property is ILinkPropertyInfo, true);
					return set.Cast<ILinkPropertyInfo>().ToArray();
				});
		}

		/// <summary>
		/// 获取当前对象中或者父对象中的Lob持续属性集合.
		/// </summary>
		/// <returns></returns>
		public IPersistentPropertyInfo[] GetAllLobPersistentProperties()
		{
			return this.GetCacheValueIf(ref this.allLobPersistentProperties, () =>
				{
					var set = new HashSet<IPropertyInfo>(new PropertyInfoComparer());
					// IsLob is true for BinaryBlob and StringClob data types.
					this.FetchProperties(set, property => property is IPersistentPropertyInfo && ((IPersistentPropertyInfo)property).IsLob,
					                     true);
					return set.Cast<IPersistentPropertyInfo>().ToArray();
				});
		}

		/// <summary>
		/// 获取p_persistentEntity标签对应类的父类的p_persistentEntity对象，返回本结点对应类的父类
		/// 在数据库中的映射表。
		/// </summary>
		public IPersistentEntityInfo ParentEntity
		{
			get
			{
				// An explicitly assigned reference wins. Otherwise the parent is looked up by name
				// each time and not stored. Because ParentEntityName defaults to the base entity
				// name, most entities resolve a parent even without an explicit name.
				if (this.parentEntity != null)
				{
					return this.parentEntity;
				}
				if (string.IsNullOrEmpty(this.ParentEntityName))
				{
					return null;
				}
				IMetadataEngine engine = this.Engine;
				if (engine == null)
				{
					return null;
				}
				return engine.GetObject<IPersistentEntityInfo>(this.ParentEntityName);
			}
			set
			{
				// oldValue is read before assignment so the notification carries the previous
				// parent. Setting null clears the stored name, after which ParentEntityName again
				// reports the default base entity name.
				if (this.NotifyEnabled)
				{
					IPersistentEntityInfo oldValue = this.ParentEntity;

					this.parentEntity = value;
					if (null == value) {
						this.parentEntityName = null;
					} else {

						this.parentEntityName = value.FullName;
					}
                    this.OnPropertyChanged("ParentEntity", oldValue, value);
				}
				else
				{
					this.parentEntity = value;
					if (null == value) {
						this.parentEntityName = null;
					} else {

						this.parentEntityName = value.FullName;
					}
				}
			}
		}

		/// <summary>
		/// 父对象的名称. 可能为空.
		/// </summary>
		[EntityNameExistValidator]
		[ParentEntityAbstractValidator]
		public string ParentEntityName
		{
			get
			{
				// Resolution order: the explicit name; null for the entity whose FullName is
				// VALRELIO_ENTITY_FULL_NAME (the chain's root); otherwise BASE_ENTITY_FULL_NAME.
				if (!String.IsNullOrEmpty(this.parentEntityName)) return this.parentEntityName;
				if (FullName == EntityInfo.VALRELIO_ENTITY_FULL_NAME) return null;
				return EntityInfo.BASE_ENTITY_FULL_NAME;
			}
			set
			{
				// Rejects naming itself as parent, which would make every parent-walking recursion
				// endless. The equality test uses the raw field, so explicitly storing the default
				// base name still takes effect when the field is empty.
				if (this.parentEntityName == value ||
				    FullName == value)
				{
					return;
				}

				if (this.NotifyEnabled)
				{
					string oldValue = this.ParentEntityName;

					this.parentEntityName = value;
					// 切换父对象, 自动清理缓存.
					this.parentEntity = null;
					
					this.OnPropertyChanged("ParentEntityName", oldValue, value);
				}
				else
				{
					this.parentEntityName = value;
					// 切换父对象, 自动清理缓存.
					this.parentEntity = null;
				}
			}
		}

		/// <summary>
		/// 获取或设置是否是抽象类型。
		/// </summary>
		/// <value></value>
		public bool IsAbstracted
		{
			get
			{
				return this.isAbstracted;
			}
			set
			{
				if (this.NotifyEnabled)
				{
					bool oldValue = this.isAbstracted;

					this.isAbstracted = value;
					this.OnPropertyChanged("IsAbstracted", oldValue, value);
				}
				else
				{
					this.isAbstracted = value;
				}
			}
		}

		/// <summary>
		/// 对应数据库中的表名，如果对应数据库附表，需要使用类名.属性名表示。可以为null，为null时则没有表。
		/// </summary>
		/// <remarks>
		/// 	<para>当该属性的定义为类名.属性名时，需要在数据库的相应表中（一般是子类表）添加一个与属性定义对应的
		/// 框架类对象或其子类的实例字段。子类的子类无需同样添加此字段，因为框架将使用最接近本类的子类
		/// 的字段来进行数据的查询和摆放。主键使用与上层继承类相同的字段。</para>和字段。
		/// </remarks>
		[SubEntityTableNotExistValueValidator]
		[IsNotAbstractedTableExistValidator]
		[EntityMonopolizeTableValidatorAttribute]
		[IsAbstractedTableNameEmptyValidator]
		public string TableName
		{
			// When UseParentTable holds, the parent's TableName is returned, and that may defer
			// further up. The setter still writes the own field, which stays hidden until the flag
			// turns false.
			get { return this.UseParentTable ? this.ParentEntity.TableName : tableName; }
			set
			{
				if( this.tableName == value ) return;

				if (this.NotifyEnabled)
				{
					string oldValue = TableName;

					this.tableName = value;
					// Cleared so the Table getter resolves the new name instead of returning the
					// old table.
					this.dataTable = null;
                
					this.OnPropertyChanged("TableName", oldValue, value);
				}
				else
				{
					this.tableName = value;
					this.dataTable = null;
				}
			}
		}

		/// <summary>
		/// 获取数据库表信息
		/// </summary>
		public IDataTableInfo Table
		{
			get
			{
				// An assigned table wins. Otherwise TryGetObject runs on each call using
				// TableName, which may be an ancestor's name; the result is not stored.
				if( dataTable != null ) return dataTable;
				if (string.IsNullOrEmpty(this.TableName)) return null;
				IMetadataEngine engine = this.Engine;
				if (engine == null) return null;
				return engine.TryGetObject<IDataTableInfo>(this.TableName);
			}
			set
			{
				if (this.NotifyEnabled)
				{
					IDataTableInfo oldValue = this.Table;

					dataTable = value;
					// Keeps tableName in step with the assigned table so serialization and
					// TableName reflect it.
					tableName = value == null ? null :value.FullName;
					this.OnPropertyChanged("Table", oldValue, value );
				}
				else
				{
					dataTable = value;
					tableName = value == null ? null :value.FullName;
				}
			}
		}

		/// <summary>
		/// 获取当前对象的操作列表
		/// </summary>
		[MetadataListValidator]
		public MetadataList<IOperationInfo> Operations
		{
			get
			{
				return this.operations;
			}
		}

		/// <summary>
		/// 获取当前对象的事件列表
		/// </summary>
		[MetadataListValidator]
		public MetadataList<IEventInfo> Events
		{
			get
			{
				return this.events;
			}
		}

		/// <summary>
		/// 获取当前对象的规则列表
		/// </summary>
		[MetadataListValidator]
		public MetadataList<IRuleInfo> Rules
		{
			get
			{
				return this.rules;
			}
		}
		
		
		#endregion

		#region 实现IServiceDescriptor接口

		/// <summary>
		/// 获取当前对象和所有继承父对象的操作列表
		/// </summary>
		/// <returns>返回当前对象和所有继承父对象的操作列表</returns>
		public IOperationInfo[] GetAllOperations()
		{
			// Collected into a List, not a name-keyed set, so same-named operations from different
			// levels are all kept, root-most ancestor first.
			return this.GetCacheValueIf(ref this.allOperations, () =>
				{
					var list = new List<IOperationInfo>();
					this.FetchOperations(list, null);
					return list.ToArray();
				});
		}

		/// <summary>
		/// 获取当前对象和所有继承父对象的事件列表
		/// </summary>
		/// <returns>返回当前对象和所有继承父对象的事件列表</returns>
		public IEventInfo[] GetAllEvents()
		{
			return this.GetCacheValueIf(ref this.allEvents, () =>
				{
					var list = new List<IEventInfo>();
					this.FetchEvents(list, null);
					return list.ToArray();
				});
		}

		#endregion

		#region 叶子节点需要继承实现的方法

		/// <summary>
		/// 获取当前对象的对象类型.
		/// </summary>
		/// <value></value>
		public override RootObjectType ObjectType
		{
			get { return RootObjectType.Entity; }
		}

		/// <summary>
		/// 允许子类使用本类的表.
		/// 如果父类的本属性为false, 子类使用本类的表会被禁止.
		/// </summary>
		/// <value></value>
		[UseParentTableOrAllowSubUseMyTableValidator]
		public bool AllowSubUseMyTable
		{
			get { return this.allowSubUseMyTable; }
			set
			{
				if (this.NotifyEnabled)
				{
					bool oldValue = this.AllowSubUseMyTable;
					bool cancel;

					// Subscribers can veto the change through cancel, in which case neither the
					// field nor the changed event is touched.
					this.OnPropertyChanging("AllowSubUseMyTable", oldValue, value, out cancel);
					if( cancel ) return;

					this.allowSubUseMyTable = value;
					this.OnPropertyChanged("AllowSubUseMyTable", oldValue, value );
				}
				else
				{
					this.allowSubUseMyTable = value;
				}
			}
		}

		/// <summary>
		/// 获取所有属性.
		/// </summary>
		/// <remarks>
		/// 	<para>要求一次性的重建属性集合，不应缓存，因为属性可能改变。</para>
		/// </remarks>
		protected override void FetchProperties(ICollection<IPropertyInfo> list, MetadataPredicate<IPropertyInfo> predicate)
		{
			// Always includes ancestors, so base-class callers of FetchProperties get the whole
			// chain.
			FetchProperties(list, predicate, true);
		}

		/// <summary>
		/// 遍历当前对象的所有属性
		/// </summary>
		/// <param name="predicate">遍历的谓词</param>
		protected override void ForeachProperties(MetadataPredicate<IPropertyInfo> predicate)
		{
			ForeachProperties(predicate, true);
		}

		#endregion

		#region 私有方法

		private void FetchOperations(ICollection<IOperationInfo> list, MetadataPredicate<IOperationInfo> predicate)
		{
			// Only a parent that is a PersistentEntityInfo contributes, and it recurses first, so
			// the list runs from the root down to this entity.
			PersistentEntityInfo parent = this.ParentEntity as PersistentEntityInfo;
			if (null != parent)
			{
				parent.FetchOperations(list, predicate);
			}

			this.operations.Fill(list, predicate);
		}

		private void FetchEvents(ICollection<IEventInfo> list, MetadataPredicate<IEventInfo> predicate)
		{
			PersistentEntityInfo parent = this.ParentEntity as PersistentEntityInfo;
			if (null != parent)
			{
				parent.FetchEvents(list, predicate);
			}

			this.events.Fill(list, predicate);
		}

		#endregion

		#region IInheritSupport 成员

		/// <summary>
		/// Two properties are equal when they are the same object or share a Name, and the hash
		/// uses Name. Sets built with it therefore hold one property per name.
		/// </summary>
		private class PropertyInfoComparer : IEqualityComparer<IPropertyInfo>
		{
			#region IEqualityComparer<IPropertyInfo> 成员

			public bool Equals(IPropertyInfo x, IPropertyInfo y)
			{
				return x == y || x.Name == y.Name;
			}

			public int GetHashCode(IPropertyInfo obj)
			{
				return obj.Name.GetHashCode();
			}

			#endregion
		}

		#endregion
	}
}
