/*
 * Ties one position in a hierarchy to a level of the enclosing dimension, using a level name and
 * an integer Index. Several values are worked out on first read and cached in fields. These are
 * the level itself from the parent IDimInfo, the parent level as the sibling reference with the
 * next lower Index in the parent IHieInfo, that parent's DwKey, and a link property looked up on
 * the referenced level's entity. Each cache is filled under lock(this) and recomputed only while
 * it is null, so a getter that finds nothing returns null and retries on the next read.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 级层引用信息。
    /// </summary>
    [XStreamAlias("levelRefInfo")]
    public class LevelRefInfo : AbstractMetadataObject, ILevelRefInfo {

        #region 字段定义

        private bool enabledInHierarchy = false;
        private string levelName = null;
        private int index = 0;
        /// <summary>
        /// Cache for ParentLevelKey; unlike the resolved objects below, it is not marked
        /// XStreamOmitField.
        /// </summary>
        private string parentLevelKey = null;
        private string foreignKey = null;
        /// <summary>
        /// Name of the link property on the referenced level's entity. LinkProperty2ParentEntity
        /// resolves it, and the setter clears that cache when the name changes.
        /// </summary>
        private string linkPropertyName2ParentEntity = null;

        #region [XStreamOmitField]

        /// <summary>
        /// 级层。
        /// </summary>
        [XStreamOmitField]
        private ILevelInfo levelInfo = null;

        /// <summary>
        /// 父级层次。
        /// </summary>
        [XStreamOmitField]
        private ILevelInfo parentLevelInfo = null;

        /// <summary>
        /// 父级链接属性。
        /// </summary>
        [XStreamOmitField]
        private Model.Entity.ILinkPropertyInfo linkProperty2ParentEntity;

        #endregion

        #endregion

        /// <summary>
        /// 获取或设置是否在级次中启用。
        /// </summary>
        public bool EnabledInHierarchy {
            get { return this.enabledInHierarchy; }
            set {
                if (NotifyEnabled) {
                    bool oldValue = this.enabledInHierarchy;
                    this.enabledInHierarchy = value;
                    OnPropertyChanged("EnabledInHierarchy", oldValue, value);
                } else {
                    this.enabledInHierarchy = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置级层名称。
        /// </summary>
        [NotNullOrEmptyValidator]
        public string LevelName {
            get { return this.levelName; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.levelName;
                    this.levelName = value;
                    OnPropertyChanged("LevelName", oldValue, value);
                } else {
                    this.levelName = value;
                }
            }
        }

        /// <summary>
        /// 获取当前引用的级层。
        /// </summary>
        public ILevelInfo LevelInfo {
            get {
                if (this.levelInfo == null) {
                    lock (this) {
                        // The level is found only when the name is non-blank, a parent IDimInfo
                        // exists and its LevelInfos holds the name as a key; otherwise null is
                        // returned. The LevelName setter does not clear this cache, so a later
                        // change of LevelName leaves an already resolved level in place.
                        if (this.levelInfo == null && !string.IsNullOrWhiteSpace(this.levelName)) {
                            IDimInfo dim = this.GetParent<IDimInfo>();
                            if (dim != null && dim.LevelInfos.Count > 0 && dim.LevelInfos.ContainsKey(this.levelName)) {
                                this.levelInfo = dim.LevelInfos[this.levelName];
                            }
                        }
                    }
                }
                return this.levelInfo;
            }
        }

        /// <summary>
        /// 获取或设置级层在当前级次中的层级顺序。
        /// </summary>
        [NotNullOrEmptyValidator]
        public int Index {
            get { return this.index; }
            set {
                if (NotifyEnabled) {
                    // Index decides which sibling becomes ParentLevelInfo, but this setter does
                    // not clear parentLevelInfo or parentLevelKey once they are cached.
                    int oldValue = this.Index;
                    this.index = value;
                    OnPropertyChanged("Index", oldValue, value);
                } else {
                    this.index = value;
                }
            }
        }

        /// <summary>
        /// 获取父级级层的全局唯一键。
        /// </summary>
        public string ParentLevelKey {
            get {
                if (this.parentLevelKey == null) {
                    lock (this) {
                        // Reading ParentLevelInfo here takes the same lock again on the same
                        // thread, which a C# lock permits. If no parent level is found, the key
                        // stays null and is recomputed on the next read.
                        if (this.parentLevelKey == null && this.ParentLevelInfo != null) {
                            this.parentLevelKey = this.ParentLevelInfo.DwKey;
                        }
                    }
                }
                return this.parentLevelKey;
            }
        }

        /// <summary>
        /// 获取或设置数据仓库外键字段。
        /// </summary>
        [LevelTableForeignKeyUniqueValidator]
        [LevelTableForeignKeyNotEmptyValidator]
        public string ForeignKey {
            get { return this.foreignKey; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.foreignKey;
                    this.foreignKey = value;
                    OnPropertyChanged("ForeignKey", oldValue, value);
                } else {
                    this.foreignKey = value;
                }
            }
        }

        /// <summary>
        /// 获取父级层次信息。
        /// </summary>
        public ILevelInfo ParentLevelInfo {
            get {
                if (this.parentLevelInfo == null) {
                    lock (this) {
                        if (this.parentLevelInfo == null) {

                            IHieInfo hie = this.GetParent<IHieInfo>();
                            // With no parent hierarchy, or with at most one level reference, there
                            // can be no parent level, and the cache stays null.
                            if (hie != null && hie.LevelRefs.Count > 1) {

                                ILevelRefInfo selectedRef = null;
                                // Selects the reference with the largest Index strictly below this
                                // one. Example: sibling indexes 0, 1 and 3 with this.Index 3
                                // select 1, while this.Index 0 selects nothing. This reference is
                                // skipped because its own Index is not below itself. On equal
                                // indexes the first one met is kept, since only a strictly greater
                                // Index replaces the selection.
                                foreach (ILevelRefInfo refInfo in hie.LevelRefs) {
                                    if (refInfo.Index < this.Index) {// 先找出所有级次比当前级次低的层次, 然后找出层次最大的层次.
                                        if (selectedRef == null) {
                                            selectedRef = refInfo;
                                        } else if (refInfo.Index > selectedRef.Index) {
                                            selectedRef = refInfo;
                                        }
                                    }
                                }

                                ILevelInfo oldLevelInfo = this.parentLevelInfo;
                                // If the selected reference cannot resolve its own level, the
                                // result is null and the search runs again on the next read.
                                this.parentLevelInfo = selectedRef == null ? null : selectedRef.LevelInfo;

                                // Clearing the key makes ParentLevelKey read DwKey from the level
                                // just found instead of keeping a value cached earlier.
                                if (!object.ReferenceEquals(oldLevelInfo, this.parentLevelInfo)) {
                                    this.parentLevelKey = null;// first is null,then get will be recalculated
                                }
                            }
                        }
                    }
                }
                return this.parentLevelInfo;
            }
        }

        /// <summary>
        /// 获取或设置设计实体类的父级描述属性之间的链接属性名(链接当前实体中父级描述属性记录与父级实体中对应描述属性记录)。
        /// 此链接是基于面向设计的导航链接属性，如果值为null则判断级层如果是父子级则实现自然数据库表联接。
        /// <remarks>
        /// <para>面向设计的导航链接属性，位置如图：
        /// <pre>
        ///     +-----------+                +-----------+
        ///     |   子级实体  |                |  父级实体   |
        ///     +-----------+                +-----------+
        ///     |           |        +       |           |
        /// +-------------+-------------+---------------+--------+
        /// | 子级实体属性 | 导航链接属性 |   数据仓库外键    | 父级实体属性 |
        /// +-------------+-------------+---------------+--------+
        /// |关系的描述属性| 从当前实体中 | 连接到的层次的当前    | 被连接的描述属性|
        /// |   A属性     | 的描述属性A到 | 级明细字段(DwValue) |  A属性         |
        /// |             | 父级实体的相同|               |                |
        /// |             | 级层的描述属性|               |                |
        /// |             +-------------+               |                |
        /// |             | 多个直到达到  |               |                |
        /// |             | 使用连接的级层 |               |                |
        /// +-------------+-------------+---------------+--------+
        /// |子级实体关系的描述|无父级实体值  | 连接到的层次的当前 | 被连接的描述属性|
        /// |   A属性     |               | 级明细字段(DwValue)|    A属性       |
        /// +-------------+-------------+---------------+--------+
        /// | 父级连接关联 |             |                |                |
        /// |   B属性     | 导航属性less   | 父级连接键        | 父级连接键      |
        /// +-------------+-------------+---------------+--------+
        /// </pre>
        /// 形成效果如：select c_00 from [t_Entity_[KJKM]] where (Select [k13852d8c08249dc8ec42700a1a6be2].[FCODE] from [t__Entity_[KJKMKMDJ]] [k13852d8c08249dc8ec42700a1a6be2] where ([k13852d8c08249dc8ec42700a1a6be2]).[F_ID] =[t_Entity_[KJKM]].[F_ID])=@p1) [k71f74e8f7b14006b1ddda656180077]
        /// </para>
        /// </remarks>
        /// </summary>
        public string LinkPropertyName2ParentEntity {
            get { return this.linkPropertyName2ParentEntity; }
            set {
                string oldValue = this.linkPropertyName2ParentEntity;
                this.linkPropertyName2ParentEntity = value;
                // Only a real change of name drops the resolved link property; the notification
                // still fires on equal values.
                if (oldValue != this.linkPropertyName2ParentEntity) {
                    this.linkProperty2ParentEntity = null;
                }
                if (NotifyEnabled) {
                    OnPropertyChanged("LinkPropertyName2ParentEntity", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 获取当前引用级层的链接父级层次的链接属性。
        /// </summary>
        public Model.Entity.ILinkPropertyInfo LinkProperty2ParentEntity {
            get {
                if (this.linkProperty2ParentEntity == null) {
                    lock (this) {
                        // Any non-null link name, even an empty one, triggers the lookup. The
                        // referenced level is cast directly to IEntityLevelInfo, so a level of
                        // another type throws InvalidCastException here. The member found by name
                        // on the entity is kept only if it is an ILinkPropertyInfo; otherwise the
                        // cache stays null and the lookup is retried.
                        if (this.linkProperty2ParentEntity == null && this.linkPropertyName2ParentEntity != null && this.LevelInfo != null && ((IEntityLevelInfo)this.LevelInfo).Entity != null) {
                            this.linkProperty2ParentEntity = ((Model.Entity.IEntityInfo)((IEntityLevelInfo)this.LevelInfo).Entity)[LinkPropertyName2ParentEntity] as Model.Entity.ILinkPropertyInfo;
                        }
                    }
                }
                return this.linkProperty2ParentEntity;
            }
        }
    }//type_end
}
