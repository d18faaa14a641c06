/*
 * Builds C# source text for a generic service over a persistent entity: interface and class names,
 * base lists, `where TEntity` constraints, parameter types and argument casts. Each member reads
 * `Root` as `IPersistentEntityInfo` and decides the generic parameters the same way. `TKey` stays
 * open only when the root has no entity key and its parent has none either. If the root declares a
 * key, `TKey` is replaced by the runtime type name of the key property. The parent's full name
 * chooses either a fixed framework service type or one named from the parent's namespace and name.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers {
	public class ComplexServiceHelper : AbstractServiceHelper {
		public ComplexServiceHelper(IRootMetadataObject root)
			: base(root) {
		}
		
		/// <summary>
		/// Picks the parent service interface by the parent entity's full name; with no parent, or
		/// the entity base, it uses `IGTPEntityService`. Any other parent yields
		/// `&lt;Namespace&gt;.Services.I&lt;Name&gt;Service`.
		/// </summary>
		public override string InterfaceSuper {
			get {
				var root = (Root as IPersistentEntityInfo);
				var parent = root.ParentEntity;
				var parentInterface = string.Empty;
				if (parent == null || parent.FullName == VALRELIO_ENTITY_ENTITY_FULLNAME) {
					parentInterface = "IGTPEntityService";
				}
				else if (parent != null && parent.FullName == BASE_ENTITY_FULLNAME){
                    parentInterface =" IBaseEntityService";
				}
                else if (parent != null && parent.FullName == BASETREE_FULLNAME){
                    parentInterface = "VALRELIO.Runtime.Biz.Service.Tree.ITreeService";
                }
                else if (parent != null && parent.FullName == SORT_ENTITY_FULLNAME)
                {
                    parentInterface = "VALRELIO.Runtime.Biz.Service.Sort.ISortService";
                }
				else {
					parentInterface = parent.Namespace + ".Services.I" + parent.Name + "Service";
				}
				return parentInterface;
			}
		}

		/// <summary>
		/// Generic form of `InterfaceSuper`. Where the root has a key, `TKey` is closed with the
		/// key's runtime type. For example, key property `Id` of type `System.Int32` under no
		/// parent gives `IGTPEntityService&lt;System.Int32, TEntity&gt; where  TEntity : ` plus
		/// `Name`.
		/// </summary>
		public string InterfaceSuper_FX {
			get {
				var root = (Root as IPersistentEntityInfo);
				var parent = root.ParentEntity;
				var parentInterface = "";
				if (parent == null || parent.FullName == VALRELIO_ENTITY_ENTITY_FULLNAME) {
					if (root.EntityKey == null) {
						parentInterface = "IGTPEntityService<TKey, TEntity> where  TEntity : " + this.Name;
					}
					else {
						var keyProperty = root.EntityKey.PropertyName;
						var keyString = root[keyProperty].DataType.BasicRuntimeTypeName;
						parentInterface = "IGTPEntityService<" + keyString + ", TEntity> where  TEntity : " + this.Name;
					}
				}
				else if (parent != null && parent.FullName == BASE_ENTITY_FULLNAME) {
					if (root.EntityKey == null) {
						parentInterface = "IBaseEntityService<TKey, TEntity> where  TEntity : " + this.Name;
					}
					else {
						var keyProperty = root.EntityKey.PropertyName;
						var keyString = root[keyProperty].DataType.BasicRuntimeTypeName;
						parentInterface = "IBaseEntityService<" + keyString + ", TEntity> where  TEntity : " + this.Name;
					}
				}
                else if (parent != null && parent.FullName == BASETREE_FULLNAME)
                {
                    // The tree service interface takes only `TEntity`, so the key is never passed
                    // here.
                    parentInterface = "VALRELIO.Runtime.Biz.Service.Tree.ITreeService<TEntity> where TEntity : " + this.Name;
                }
                else if (parent != null && parent.FullName == SORT_ENTITY_FULLNAME)
                {
                    if (root.EntityKey == null)
                    {
                        parentInterface = "VALRELIO.Runtime.Biz.Service.Sort.ISortService<TKey, TEntity> where TEntity : " + this.Name;
                    }
                    else
                    {
                        var keyProperty = root.EntityKey.PropertyName;
                        var keyString = root[keyProperty].DataType.BasicRuntimeTypeName;
                        parentInterface = "VALRELIO.Runtime.Biz.Service.Sort.ISortService<" + keyString + ", TEntity> where TEntity : " + this.Name;
                    }
                    }
				else if (parent.EntityKey == null) {
					if (root.EntityKey == null) {
						parentInterface = parent.Namespace + ".Services.I" + parent.Name + "Service<TKey, TEntity> where  TEntity : " + this.Name;
					}
					else {
						var keyProperty = root.EntityKey.PropertyName;
						var keyString = root[keyProperty].DataType.BasicRuntimeTypeName;
						parentInterface = parent.Namespace + ".Services.I" + parent.Name + "Service<" + keyString + ", TEntity> where  TEntity : " + this.Name;
					}
				}
				else {
					// A keyed parent has already fixed its key type, so only `TEntity` is passed
					// on.
					parentInterface = parent.Namespace + ".Services.I" + parent.Name + "Service<TEntity> where  TEntity : " + this.Name;
				}
				return parentInterface;
			}
		}

		/// <summary>
		/// The suffix is `&lt;TKey, TEntity&gt;` only when both the parent (or its absence) and the
		/// root lack a key. Every other case gives `&lt;TEntity&gt;`. The same rule is repeated in
		/// `AbstractName` and `ClassName`, so all three stay in step.
		/// </summary>
		public string InterfaceName_FX {
			get {
				var root = (Root as IPersistentEntityInfo);
				var entity = root.ParentEntity;
				var entityType = string.Empty;
				if (entity == null || entity.EntityKey == null) {
					if (root.EntityKey == null) {
						entityType = "<TKey, TEntity>";
					}
					else {
						entityType = "<TEntity>";
					}
				}
				else {
					entityType = "<TEntity>";
				}
				return InterfaceName + entityType;
			}
		}
		
		public override string AbstractName {
			get {
				var root = (Root as IPersistentEntityInfo);
				var entity = root.ParentEntity;
				var entityType = string.Empty;
				if (entity == null || entity.EntityKey == null) {
					if (root.EntityKey == null) {
						entityType = "<TKey, TEntity>";
					}
					else {
						entityType = "<TEntity>";
					}
				}
				else {
					entityType = "<TEntity>";                   
				}
				return "Abstract" + Name + "Service" + entityType;
			}
		}

		public override string AbstractSuper {
			get {
				var root = (Root as IPersistentEntityInfo);
				var parent = root.ParentEntity;
				// With no parent, the entity base name is used as the `_dict` lookup key, so a
				// root without a parent still finds a base class.
				var parentName = parent == null ? VALRELIO_ENTITY_ENTITY_FULLNAME : parent.FullName;
				var superClass = string.Empty;
				// Parents listed in `_dict` map to a known base class name. Only the generic
				// arguments are appended to it here.
				if (this._dict.ContainsKey(parentName)) {
					if (parent == null || parent.EntityKey == null) {
						if (root.EntityKey == null) {
							superClass = this._dict[parentName] + "<TKey, TEntity>";
						}
						else {
							var keyProperty = root.EntityKey.PropertyName;
							var keyString = root[keyProperty].DataType.BasicRuntimeTypeName;
							superClass = this._dict[parentName] + "<" + keyString + ", TEntity>";
						}
					}
					else {
						superClass = this._dict[parentName] + "<TEntity>";
					}
				}
				else {
					// An unlisted parent must be abstracted; its generated abstract service class
					// becomes the base.
					if (parent.IsAbstracted) {
						if (parent.EntityKey == null) {
							if (root.EntityKey == null) {
								superClass = parent.Namespace + ".Services." + parent.Name + "Service<TKey, TEntity>";
							}
							else {
								var keyProperty = root.EntityKey.PropertyName;
								var keyString = root[keyProperty].DataType.BasicRuntimeTypeName;
								superClass = parent.Namespace + ".Services." + parent.Name + "Service<" + keyString + ", TEntity>";
							}
						}
						else {
							superClass = parent.Namespace + ".Services." + parent.Name + "Service<TEntity>";
						}
					}
					else {
						// Emits a `#warning` directive on its own lines in place of a base class,
						// so compiling the generated code reports the metadata problem. The
						// interface list is still appended after it.
						superClass = "\r\n#warning 元数据错误。抽象实体不能继承非抽象实体。\r\n";
					}
				}
				// The result is a complete base list: the base class, the plain interface, the
				// generic interface, then the constraint binding `TEntity` to the entity type.
				return superClass + ", " + this.InterfaceName + ", " + InterfaceName_FX + " where TEntity : " + this.Name;
			}
		}
		
		public override string ClassName {
			get {
				var root = (Root as IPersistentEntityInfo);
				var entity = root.ParentEntity;
				var entityType = string.Empty;
				if (entity == null || entity.EntityKey == null) {
					if (root.EntityKey == null) {
						entityType = "<TKey,TEntity>";
					}
					else {
						entityType = "<TEntity>";
					}
				}
				else {
					entityType = "<TEntity>";
				}
				return Name + "Service" + entityType;
			}
		}
		
		/// <summary>
		/// The concrete class derives from the abstract service, carrying the same `TEntity`
		/// constraint.
		/// </summary>
		public override string ClassSuper {
			get {
				return this.AbstractName + " where TEntity : " + this.Name;
			}
		}

		/// <summary>
		/// Gives callers the base mapping without the `TEntity` and `KeyCriteria` replacements done
		/// by the override below.
		/// </summary>
		public string GetBaseDataTypeName(DataType dataType)
		{
			return base.GetDataTypeName(dataType);
		}

		public override string GetDataTypeName(DataType dataType) {
			string type = base.GetDataTypeName(dataType);
            // A null data type stands for no return value.
            if (dataType == null)
            {
                return "void";
            }
            // Entity key types become `KeyCriteria` over the key type. For example, a key property
            // of type `System.Guid` with a collection data type gives
            // `KeyCriteria<System.Guid>[]`.
            if (dataType != null && dataType.BasicType == BasicDataType.EntityKey)
            {
                string str = string.Empty;
                IPersistentEntityInfo entity = Root as IPersistentEntityInfo;
                if (entity.EntityKey == null)
                {
                    str = "KeyCriteria<TKey>";
                }
                else
                {
                    string property = entity.EntityKey.PropertyName;
                    string strKeyName = entity[property].DataType.BasicRuntimeTypeName;
                    str = "KeyCriteria<" + strKeyName + ">";
                }
                if (dataType.IsCollection)
                {
                    str = str + "[]";
                }
                return str;
            }
			// References to the root entity itself become `TEntity`, so generated members work
			// with the derived entity type the service is closed over.
			if (dataType.BasicRuntimeTypeName.Equals(this.Root.FullName)) {
				if (dataType.IsCollection) {
					type = "TEntity[]";
				}
				else {
					type = "TEntity";
				}
			}
			return type;
		}

		public override string AbstractStr {
			get {
				return "abstract";
			}
		}

		public override string NewStr {
			get {
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds an argument expression that is `type` followed by `name`, with a cast inserted
		/// where the generated generic code needs one. For example, a collection of the root entity
		/// named `items` gives `type + "(TEntity[])items"`.
		/// </summary>
		public string GetArgNameWithType(DataType dataType, string type, string name)
		{
			string ret = string.Empty;
			if (dataType.BasicRuntimeTypeName == this.Root.FullName) {
				if (dataType.IsCollection) {
					ret = type + "(TEntity[])" + name;
				}
				else {
					ret = type + "(TEntity)" + name ;
				}
			}
			else if (dataType.BasicType == BasicDataType.EntityKey)
			{
				var entity = Root as IPersistentEntityInfo;
				string str = string.Empty;
				// A cast to `KeyCriteria<TKey>` is inserted only while `TKey` is still open. With
				// a keyed root, `str` stays empty and no cast is emitted.
				if (entity.EntityKey == null)
				{
					if (dataType.IsCollection)
					{
						str = "(KeyCriteria<TKey>[])";
					}
					else
					{
						str = "(KeyCriteria<TKey>)";
					}
				}
				ret = type + str + name;
			}
			else
			{
				ret = type + name;
			}
			return ret;
		}
	}
}
