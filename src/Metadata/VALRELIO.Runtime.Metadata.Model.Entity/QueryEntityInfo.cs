/*
 * Describes a query entity: a main entity named by full name and given an alias, plus filters,
 * sorts and a tree of joins whose sub-joins may nest. Join aliases and the main alias are gathered
 * into one cached map that GetEntityByAlias answers from. The list of query properties is cached
 * the same way. Operations and events are not held here; they are forwarded to the descriptor the
 * engine returns for BASE_ENTITY_FULL_NAME. Fields omitted from serialization are caches refilled
 * on demand, and setters raise change notifications only while NotifyEnabled is true.
 */
#pragma warning disable 618
namespace VALRELIO.Runtime.Metadata.Model.Query {
  using System.Collections.Generic;
  using System.Linq;
  using VALRELIO.Runtime.Core;
  using VALRELIO.Runtime.Metadata.Engine;
  using VALRELIO.Runtime.Metadata.Engine.Serialization;
  using VALRELIO.Runtime.Metadata.Model.Entity;
  using VALRELIO.Runtime.Metadata.Model.Event;
  using VALRELIO.Runtime.Metadata.Model.Service;
  using VALRELIO.Runtime.Validation.Validators;
  using VALRELIO.Runtime.Metadata.Validation.Validators;
  using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
  using VALRELIO.Runtime.Metadata.Validation.Validators.Common;
  using VALRELIO.Runtime.Metadata.Validation;
  
  using VALRELIO.Runtime.Metadata.Validation.Validators.Query;
  
  [QueryJoinsAliasValidator()]
  [XStreamAlias("queryEntity")]
  [RootMetadataObject("queryEntity", RootObjectType.QueryEntity)]
  
  public class QueryEntityInfo : EntityInfo, IQueryEntityInfo, IServiceDescriptor {

    /// <summary>
    /// Each list is owned by this object and tagged with its member name.
    /// </summary>
    public QueryEntityInfo(){
      this.filters = new MetadataList<IFilterInfo>(this, "filters");
      this.sorts = new MetadataList<ISortInfo>(this, "sorts");
      this.joins = new MetadataList<IJoinInfo>(this, "joins");
    }

    /// <summary>
    /// 查询实体的名称
    /// </summary>
    [IdentificationStringValidator()]
    [MetadataRootObjectNameValidator(RootObjectType.QueryEntity)]
    [NotNullOrEmptyValidator()]
    public new string Name {
      get {
        return base.Name;
      }
      set {
        base.Name = value;
      }
    }

    /// <summary>
    /// 数据实体类全名属性
    /// </summary>
    [NotNullOrEmptyValidator()]
    [EntityNameExistValidator()]
    public string EntityName {
      get {
        return this.entityName;
      }
      // Changing the name drops any entity object set earlier, so the next Entity read resolves
      // the new name.
      set {
        if (this.NotifyEnabled) {
          var old = this.entityName;
          this.entityName = value;
          this.entity = null;
          this.OnPropertyChanged("EntityName", old, value);
        } else {
          this.entityName = value;
          this.entity = null;
        }
      }
    }

    /// <summary>
    /// 过滤使用的表达式
    /// </summary>
    public string FilterExpression {
      get {
        return this.filterExpression;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.filterExpression;
          this.filterExpression = value;
          this.OnPropertyChanged("FilterExpression", old, value);
        } else {
          this.filterExpression = value;
        }
      }
    }

    /// <summary>
    /// 主数据实体的别名
    /// </summary>
    [NotNullOrEmptyValidator()]
    [StringLengthValidator(30)]
    [IdentificationStringValidator()]
    [IdentificationStringDBKeywordValidator()]
    public string EntityAlias {
      get {
        return this.entityAlias;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.entityAlias;
          this.entityAlias = value;
          this.OnPropertyChanged("EntityAlias", old, value);
        } else {
          this.entityAlias = value;
        }
      }
    }

    /// <summary>
    /// 最终查询的数据实体是否为抽象化的持久化数据实体
    /// </summary>
    bool IQueryEntityInfo.IncludeAbstractedEntity {
      // Follows the chain of query entities to the first entity that is not a query. For example,
      // query A over query B over an abstracted persistent entity gives true. A chain that ends in
      // null or in a non-persistent entity gives false.
      get {
        IEntityInfo theEntity = this;
        while (theEntity is IQueryEntityInfo) {
          theEntity = ((IQueryEntityInfo)theEntity).Entity;
        }
        if (theEntity is IPersistentEntityInfo && ((IPersistentEntityInfo)theEntity).IsAbstracted) {
          return true;
        }
        return false;
      }
    }


    /// <summary>
    /// 写到where语句里的表达式元数据<see cref="IFilterInfo" />列表
    /// </summary>
    [MetadataListValidator]
    public MetadataList<IFilterInfo> Filters {
      get {
        return this.filters;
      }
    }

    /// <summary>
    /// 返回查询元数据包含的参数列表
    /// </summary>
    public string[] Parameters {
      get {
        // Only filters implementing IParameteredFilterInfo contribute, in list order. Repeated
        // parameter names are kept, and no such filters gives an empty array.
        return
          (from IFilterInfo filter in this.filters
            where filter is IParameteredFilterInfo
            select ((IParameteredFilterInfo)filter).ParameterName).ToArray();
      }
    }

    /// <summary>
    /// 确定查询结果的顺序的元数据列表<see cref="ISortInfo" />
    /// </summary>
    [MetadataListValidator]
    public MetadataList<ISortInfo> Sorts {
      get {
        return this.sorts;
      }
    }

    /// <summary>
    /// 查询关联的元数据<see cref="IJoinInfo" />列表
    /// </summary>
    [MetadataListValidator]
    public MetadataList<IJoinInfo> Joins {
      get {
        return this.joins;
      }
    }


    /// <summary>
    /// 查询关联的元数据实体
    /// </summary>
    public IEntityInfo Entity {
      // When no entity object was set, the name is looked up through TryGetObject on each read,
      // and the result is not stored. A missing name or engine gives null.
      get {
        if (this.entity == null) {
          if (string.IsNullOrEmpty(this.entityName)) {
            return null;
          }
          IMetadataEngine engine = this.Engine;
          if (engine == null) {
            return null;
          }
          return (IEntityInfo)engine.TryGetObject(this.entityName);
        }
        return this.entity;
      }
      // Setting the object also rewrites entityName from its full name, or clears it for null, so
      // the two stay in step. A non-null value must implement IRootMetadataObject.
      set {
        if (this.NotifyEnabled) {
          var old = this.Entity;
          this.entity = value;
          this.entityName = this.entity == null ? null : (((IRootMetadataObject)value).FullName);
          this.OnPropertyChanged("Entity", old, value);
        } else {
          this.entity = value;
          this.entityName = this.entity == null ? null : (((IRootMetadataObject)value).FullName);
        }
      }
    }

    /// <summary>
    /// Gets all Query properties, including the properties in sub-entities.
    /// </summary>
    /// <returns>
    /// All the Query properties in this entity.
    /// </returns>
    public IQueryPropertyInfo[] GetAllQueryProperties() {
      // Built through GetCacheValueIf: the predicate keeps only query properties from
      // FetchProperties, and the array is held in allQueryProperties.
      return this.GetCacheValueIf(ref this.allQueryProperties, () => {
        IList<IPropertyInfo> props = new List<IPropertyInfo>();
        this.FetchProperties(props, property => property is IQueryPropertyInfo);
        return props.Cast<IQueryPropertyInfo>().ToArray();
      });
    }


    /// <summary>
    /// 是否分组拉取
    /// </summary>
    public bool IsSupportGroup {
      get {
        return this.supportGroup;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.supportGroup;
          this.supportGroup = value;
          this.OnPropertyChanged("IsSupportGroup", old, value);
        } else {
          this.supportGroup = value;
        }
      }
    }



    /// <summary>
    /// 查询是否使用WITH(NOLOCK)
    /// </summary>
    public bool IsNoLock {
      get {
        return this.noLock;
      }
      set {
        // A changing handler may cancel here, in which case the flag keeps its old value and no
        // changed event is raised.
        if (this.NotifyEnabled) {
          var old = this.noLock;
          bool cancel;
          this.OnPropertyChanging("IsNoLock", old, value, out cancel);
          if (cancel) {
            return;
          }
          this.noLock = value;
          this.OnPropertyChanged("IsNoLock", old, value);
        } else {
          this.noLock = value;
        }
      }
    }

    /// <summary>
    /// 查询是否使用DISTINCT
    /// </summary>
    public bool IsDistinct {
      get {
        return this.distinct;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.distinct;
          this.distinct = value;
          this.OnPropertyChanged("IsDistinct", old, value);
        } else {
          this.distinct = value;
        }
      }
    }
    /// <summary>
    /// This cache and the other omitted fields below are not serialized and are refilled on first
    /// use.
    /// </summary>
    [XStreamOmitField()]
    private IDictionary<string, IEntityInfo> entityAliasMap;

    [XStreamOmitField()]
    private IQueryPropertyInfo[] allQueryProperties;

    private bool distinct;
    private bool noLock;

    [XStreamOmitField()]
    private IEntityInfo entity;
    private string entityAlias;
    private string entityName;
    private string filterExpression;

    private MetadataList<IFilterInfo> filters;
    private MetadataList<IJoinInfo> joins;
    private MetadataList<ISortInfo> sorts;
    private bool supportGroup;

    /// <summary>
    /// 获取或者设置目标元数据对象的的元数据对象类型
    /// </summary>
    public override RootObjectType ObjectType {
      get { return RootObjectType.QueryEntity; }
    }

    /// <summary>
    /// Re-exposes the base properties list so query-specific validators apply to it.
    /// </summary>
    [QueryEntityPropertiesValidator()]
    [MetadataListValidator]
    [QueryPropertiesIsVisiableValidator()]
    public new MetadataList<IPropertyInfo> Properties {
      get {
        return base.Properties;
      }
    }

    /// <summary>
    /// Get data entity by alias in this Query Entity.
    /// </summary>
    /// <param name="entityAlias">Alias of the data entity.</param>
    /// <returns>
    /// The data entity with the specified alias.
    /// </returns>
    public IEntityInfo GetEntityByAlias(string entityAlias) {
      // Built once: join aliases first, then the main alias mapped to the current Entity.
      // Dictionary.Add throws on a repeated alias, including a join alias equal to the main one,
      // and on a null alias.
      var map = this.GetCacheValueIf(ref this.entityAliasMap, () => {
        IDictionary<string, IEntityInfo> newMap = new Dictionary<string, IEntityInfo>();
        InitJoinEntityAlias(this.joins, newMap);
        newMap.Add(this.entityAlias, this.Entity);
        return newMap;
      });
      IEntityInfo entity;
      // An unknown alias returns null, while a null argument throws from TryGetValue.
      if (map.TryGetValue(entityAlias, out entity)) {
        return entity;
      }
      return null;
    }

    /// <summary>
    /// Walks depth first, adding each join before its sub-joins and those before the next sibling.
    /// Joins A (with sub-join B) and C therefore add A, B, then C.
    /// </summary>
    private static void InitJoinEntityAlias(MetadataList<IJoinInfo> list, IDictionary<string, IEntityInfo> map) {
      foreach (IJoinInfo join in list) {
        map.Add(join.JoinAlias, join.Entity);
        InitJoinEntityAlias(join.SubJoins, map);
      }
    }

    [XStreamOmitField()]
    private IServiceDescriptor serviceDescriptor;

    #region Implementation of IServiceDescriptor

    /// <summary>
    /// Gets the service descriptor.
    /// </summary>
    public IServiceDescriptor ServiceDescriptor {
      // A found descriptor is kept. With no engine, null is returned and nothing is stored, so a
      // later read tries again. GetObject is used here, unlike the TryGetObject lookup for Entity.
      get {
        if (this.serviceDescriptor != null) {
          return this.serviceDescriptor;
        }
        IMetadataEngine engine = this.Engine;
        if (engine == null) {
          return null;
        }
        this.serviceDescriptor = (IServiceDescriptor) engine.GetObject(BASE_ENTITY_FULL_NAME);
        return this.serviceDescriptor;
      }
    }

    /// <summary>
    /// These members forward to ServiceDescriptor and throw NullReferenceException when it is null,
    /// so they need an attached engine.
    /// </summary>
    MetadataList<IOperationInfo> IServiceDescriptor.Operations {
      get {
        return this.ServiceDescriptor.Operations;
      }
    }

    MetadataList<IEventInfo> IServiceDescriptor.Events {
      get {
        return this.ServiceDescriptor.Events;
      }
    }
  
    IOperationInfo[] IServiceDescriptor.GetAllOperations() {
      return this.ServiceDescriptor.GetAllOperations();
    }

    IEventInfo[] IServiceDescriptor.GetAllEvents() {
      return this.ServiceDescriptor.GetAllEvents();
    }
    #endregion
  }
}
#pragma warning restore 618
