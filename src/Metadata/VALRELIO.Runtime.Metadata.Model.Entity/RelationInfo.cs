/*
 * Describes a relation between a source and a destination persistent entity. It holds each entity
 * by full name, a link property name on each side, the relation type, and flags for bidirectional,
 * compose and abstracted. Entities are resolved from the engine on demand unless an object was
 * assigned; assigning an object rewrites its name, and renaming clears the object. The property
 * names become link properties on those entities, and ColumnMappingProperty picks the side whose
 * property carries the column that ColumnName reports. Most setters return early on unchanged
 * values, and the two property-name setters let a changing handler cancel.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity {
  using VALRELIO.Runtime.Common.Logging;
  using VALRELIO.Runtime.Core;
  using VALRELIO.Runtime.Metadata.Engine;
  using VALRELIO.Runtime.Metadata.Engine.Serialization;
  using VALRELIO.Runtime.Metadata.Model.Event;
  using VALRELIO.Runtime.Metadata.Model.Service;
  using VALRELIO.Runtime.Metadata.Utils;
  using VALRELIO.Runtime.Metadata.Validation.Validators;
  using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
  using VALRELIO.Runtime.Metadata.Validation.Validators.Relation;
  using VALRELIO.Runtime.Validation.Validators;

  /// <summary>
  /// 表示数据实体关系的元数据
  /// </summary>
  [XStreamAlias("relation")]
  [RootMetadataObject("relation", RootObjectType.EntityRelation)]
  public class RelationInfo : AbstractRootMetadataObject, IRelationInfo{
    /// <summary>
    /// Logger
    /// </summary>
    private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<RelationInfo>();
    
    /// <summary>
    /// 源数据实体的全名
    /// </summary>
    [EntityNameExistValidator()]
    public string SourceEntityName {
      get {
        return this.sourceEntityName;
      }
      // An equal name returns at once without an event. Otherwise the assigned entity object is
      // dropped, so SourceEntity resolves the new name.
      set {
        if (this.sourceEntityName == value) {
          return;
        }
        if (this.NotifyEnabled) {
          string old = this.sourceEntityName;
          this.sourceEntityName = value;
          this.sourceEntity = null;
          this.OnPropertyChanged("SourceEntityName", old, value);
        } else {
          this.sourceEntityName = value;
          this.sourceEntity = null;
        }
      }
    }

    /// <summary>
    /// 目标数据实体的全名
    /// </summary>
    [EntityNameExistValidator()] public string DestinationEntityName {
      get {
        return this.destinationEntityName;
      }
      // Same rule as the source name: unchanged values are ignored and the assigned destination
      // object is dropped.
      set {
        if (this.destinationEntityName == value) {
          return;
        }
        if (this.NotifyEnabled) {
          string old = this.destinationEntityName;
          this.destinationEntityName = value;
          this.destinationEntity = null;
          this.OnPropertyChanged("DestinationEntityName", old, value);
        } else {
          this.destinationEntityName = value;
          this.destinationEntity = null;
        }
      }
    }

    /// <summary>
    /// 源对象的属性,类型必须为<see cref="ILinkPropertyInfo"/> 或者 <see cref="IVirtualProperyInfo"/>
    /// 此属性为引用属性。
    /// </summary>
    [SourcePropertyNameExistValidator()] public string SourcePropertyName {
      get {
        return this.sourcePropertyName;
      }
      // Checks run in order: equality, then the changing handler, which may cancel before the
      // field changes. With notifications off, the value is stored directly.
      set {
        if (this.sourcePropertyName == value) {
          return;
        }
        if (this.NotifyEnabled) {
          bool cancel;
          this.OnPropertyChanging("SourcePropertyName", this.sourcePropertyName, value, out cancel);
          if (cancel) {
            return;
          }
          string old = this.sourcePropertyName;
          this.sourcePropertyName = value;
          this.OnPropertyChanged("SourcePropertyName", old, value);
        } else {
          this.sourcePropertyName = value;
        }
      }
    }

    /// <summary>
    /// 目标对象的属性。可以为null.
    /// </summary>
    [DestinationPropertyNameValidator()] public string DestinationPropertyName {
      get {
        return this.destinationPropertyName;
      }
      // Null is accepted here, and DestinationProperty then returns null.
      set {
        if (this.destinationPropertyName == value) {
          return;
        }
        if (this.NotifyEnabled) {
          bool cancel;
          this.OnPropertyChanging("DestinationPropertyName", this.destinationPropertyName, value, out cancel);
          if (cancel) {
            return;
          }
          string old = this.destinationPropertyName;
          this.destinationPropertyName = value;
          this.OnPropertyChanged("DestinationPropertyName", old, value);
        } else {
          this.destinationPropertyName = value;
        }
      }
    }

    /// <summary>
    /// 关系类型
    /// </summary>
    [OneToManyValidator()] public RelationType RelationType {
      get {
        return this.relationType;
      }
      // There is no equality check, so assigning the same type still raises a changed event.
      set {
        if (this.NotifyEnabled) {
          var old = this.relationType;
          this.relationType = value;
          this.OnPropertyChanged("RelationType", old, value);
        } else {
          this.relationType = value;
        }
      }
    }


    /// <summary>
    /// 是否具有反向引用的关系
    /// </summary>
    public bool IsBidirectional {
      get {
        return this.isBidirectional;
      }
      set {
        if (this.NotifyEnabled) {
          bool old = this.IsBidirectional;
          this.isBidirectional = value;
          this.OnPropertyChanged("IsBidirectional", old, value);
        } else {
          this.isBidirectional = value;
        }
      }
    }

    /// <summary>
    /// 是否组装关系，引用的属性组装一个或多个值
    /// </summary>
    public bool IsCompose {
      get {
        return this.isCompose;
      }
      set {
        if (this.NotifyEnabled) {
          bool old = this.isCompose;
          this.isCompose = value;
          this.OnPropertyChanged("IsCompose", old, value);
        } else {
          this.isCompose = value;
        }
      }
    }

    /// <summary>
    /// 是否抽象化
    /// </summary>
    public bool IsAbstracted {
      get {
        return this.isAbstracted;
      }
      set {
        // An unchanged value returns early, so no event is raised.
        if (this.isAbstracted == value){ return;}
        if (this.NotifyEnabled) {
          bool old = this.IsAbstracted;
          this.isAbstracted = value;
          this.OnPropertyChanged("IsAbstracted", old, value);
        } else {
          this.isAbstracted = value;
        }

      }
    }

    /// <summary>
    /// 获取或者设置关系的名称
    /// </summary>
    [NotNullOrEmptyValidator()]
    [IdentificationStringValidator()]
    [StringLengthValidator(50)]
    [MetadataRootObjectNameValidator(RootObjectType.EntityRelation)]
    public string Name {
      get {
        return base.Name;
      }
      set {
        base.Name = value;
      }
    }
    /// <summary>
    /// 获取或者设置目标元数据对象的的元数据对象类型
    /// </summary>
    public override RootObjectType ObjectType {
      get {
        return RootObjectType.EntityRelation;
      }
    }

    private string sourcePropertyName;
    private string destinationPropertyName;
    private string sourceEntityName;
    private string destinationEntityName;
    private bool isBidirectional;
    private bool isCompose;
    private bool isAbstracted;
    private RelationType relationType;

    /// <summary>
    /// The entity objects are omitted from serialization; only their names are stored.
    /// </summary>
    [XStreamOmitField()]
    private IPersistentEntityInfo sourceEntity;
    /// <summary>
    /// 对应的源数据实体对象
    /// </summary>
    public IPersistentEntityInfo SourceEntity {
      // An assigned object wins. Otherwise the name is looked up through the engine's GetObject on
      // each read, and the result is not stored. An empty name or no engine gives null.
      get {
        if (this.sourceEntity != null) {
          return this.sourceEntity;
        }
        if (string.IsNullOrEmpty(this.sourceEntityName)) {
          return null;
        }
        IMetadataEngine engine = this.Engine;
        if (engine == null) {
          return null;
        }
        return (IPersistentEntityInfo)engine.GetObject(this.sourceEntityName);
      }
      // Assigning sets the name from FullName, or null for null. Only the "SourceEntity" event is
      // raised, not "SourceEntityName", and no equality check is made.
      set {
        if (this.NotifyEnabled) {
          IPersistentEntityInfo old = this.sourceEntity;
          this.sourceEntity = value;
          this.sourceEntityName = (value == null)? null: value.FullName;
          this.OnPropertyChanged("SourceEntity", old, value);
        } else {
          this.sourceEntity = value;
          this.sourceEntityName = (value == null)? null: value.FullName;
        }
      }
    }

    
    [XStreamOmitField()]
    private IPersistentEntityInfo destinationEntity;

    /// <summary>
    /// 对应的目标数据实体对象
    /// </summary>
    public IPersistentEntityInfo DestinationEntity {
      // Resolved the same way as SourceEntity, but from destinationEntityName.
      get {
        if (this.destinationEntity != null) {
          return this.destinationEntity;
        }
        if (string.IsNullOrEmpty(this.destinationEntityName)) {
          return null;
        }
        IMetadataEngine engine = this.Engine;
        if (engine == null) {
          return null;
        }
        return (IPersistentEntityInfo)engine.GetObject(this.destinationEntityName);
      }
      set {
        if (this.NotifyEnabled) {
          IPersistentEntityInfo old = this.destinationEntity;
          this.destinationEntity = value;
          this.destinationEntityName =(value == null) ? null : value.FullName;
          this.OnPropertyChanged("DestinationEntity", old, value);
        } else {
          this.destinationEntity = value;
          this.destinationEntityName = (value == null) ? null : value.FullName;
        }
      }
    }

    /// <summary>
    /// Gets the destination property.
    /// </summary>
    public ILinkPropertyInfo DestinationProperty {
      get {
        // Needs a resolved destination entity, a bidirectional relation and a property name, or it
        // returns null. The found property is cast to ILinkPropertyInfo.
        if (this.DestinationEntity == null || !this.IsBidirectional || this.DestinationPropertyName == null) {
          return null;
        }
        return (ILinkPropertyInfo) this.DestinationEntity[this.DestinationPropertyName];
      }
    }

    /// <summary>
    /// Gets the source property.
    /// </summary>
    public ILinkPropertyInfo SourceProperty {
      get {
        // Needs a resolved source entity and a property name; bidirectionality plays no part here.
        if (this.SourceEntity == null || this.SourcePropertyName == null) {
          return null;
        }
        return (ILinkPropertyInfo) this.SourceEntity[this.SourcePropertyName];
      }
    }

    /// <summary>
    /// 映射列的实体属性，不包含字段类的属性
    /// </summary>
    public ILinkPropertyInfo ColumnMappingProperty {
      get {
        ILinkPropertyInfo mappingProperty = null;
        // One-to-one and one-to-many use the destination property when bidirectional and the
        // source property when not. Many-to-one always uses the source property, and any other
        // type gives null. For example, a unidirectional one-to-many maps to SourceProperty. A
        // bidirectional one with no destination property name gets null from DestinationProperty,
        // so ColumnName is null as well.
        switch (this.RelationType) {
          case RelationType.OneToOne:
          case RelationType.OneToMany:
            if (this.IsBidirectional) {
              mappingProperty = this.DestinationProperty;
            } else {
              mappingProperty = this.SourceProperty;
            }

            break;
          case RelationType.ManyToOne:
            mappingProperty = this.SourceProperty;
            break;
          default:
            mappingProperty = null;
            break;
        }
        return mappingProperty;
      }
    }

    /// <summary>
    /// 关系数据列
    /// </summary>
    public string ColumnName {
      get {
        // Null whenever no mapping property is found; otherwise that property's column name.
        ILinkPropertyInfo destEntityPropInfo = this.ColumnMappingProperty;
        return destEntityPropInfo == null ? null : destEntityPropInfo.ColumnName;
      }
    }
  }

}
