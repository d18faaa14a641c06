/*
 * Holds a reference from a BI object to a dimension and to a mapping property, both kept by name
 * and resolved lazily into metadata objects on first read. DimInfo asks the engine of the parent
 * found by MetadataUtils.GetParent<IMetadataEngineAware> for the dimension named DimName.
 * MappingProperty looks up MappingPropertyName on the entity of the parent IGroupInfo, and
 * MappingPropertyColumnName reads the column name from that property. Resolved values sit in
 * fields marked XStreamOmitField, so only the names are serialized and the objects are looked up
 * again after loading.
 */
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation.Validators;
using System;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 维度引用
    /// </summary>

    [XStreamAlias("dimRef")]
    public class DimRefInfo : AbstractMetadataObject, IDimRefInfo
    {
        /// <summary>
        /// 维度名称
        /// </summary>
        private String dimName;

        /// <summary>
        /// 维度名称
        /// </summary>
        [NotNullOrEmptyValidator]
        public string DimName
        {
            get { return dimName; }
            set
            {
                // With notifications off the field is just assigned; otherwise the old value is
                // captured first so the change event carries both values.
                if (NotifyEnabled)
                {
                    string oldValue = this.DimName;
                    this.dimName = value;
                    this.OnPropertyChanged("DimName", oldValue, value);
                }
                else
                {
                    this.dimName = value;
                }
            }
        }

        /// <summary>
        /// 关联映射字段名
        /// </summary>
        private string mappingPropertyName;

        /// <summary>
        /// 查询属性名
        /// </summary>
        [NotNullOrEmptyValidator]
        public String MappingPropertyName
        {
            get { return this.mappingPropertyName; }
            set
            {
                string oldValue = this.mappingPropertyName;
                this.mappingPropertyName = value;
                // Clearing the cached property on a real change makes the next MappingProperty
                // read resolve the new name; assigning the same name keeps the cache.
                if (oldValue != this.mappingPropertyName)
                {
                    this.mappingProperty = null;
                }
                if (NotifyEnabled)
                {
                    this.OnPropertyChanged("MappingPropertyName", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 维度对象
        /// </summary>
        [XStreamOmitField]
        private IDimInfo dimInfo;

        /// <summary>
        /// 对应维度对象信息
        /// </summary>
        public IDimInfo DimInfo
        {
            get
            {
                // Double-checked lazy resolution: the unlocked test skips the lock once resolved,
                // and the test under the lock keeps concurrent readers from resolving twice. A
                // null result (blank DimName, no engine-aware parent, or nothing found) is not
                // cached, so later reads try again.
                if (dimInfo == null)
                {
                    lock (this)
                    {
                        if (dimInfo == null && !string.IsNullOrWhiteSpace(DimName))
                        {
                            IMetadataEngineAware metadataEngineAware = MetadataUtils.GetParent<IMetadataEngineAware>(this);
                            if (metadataEngineAware != null)
                            {
                                this.dimInfo = metadataEngineAware.Engine.GetObject<IDimInfo>(DimName);
                            }
                        }
                    }
                }
                return dimInfo;
            }
        }

        /// <summary>
        /// 维度关联映射属性
        /// </summary>
        [XStreamOmitField]
        private IPropertyInfo mappingProperty;

        /// <summary>
        /// 查询属性
        /// </summary>
        public IPropertyInfo MappingProperty
        {
            get
            {
                // Same pattern as DimInfo; a null from GetProperty leaves the cache empty, so the
                // lookup is retried on the next read.
                if (this.mappingProperty == null)
                {
                    lock (this)
                    {
                        if (mappingProperty == null)
                        {
                            this.mappingProperty = this.GetProperty();
                        }
                    }
                }
                return mappingProperty;
            }
        }

        /// <summary>
        /// 映射字段列名
        /// </summary>
        [XStreamOmitField]
        private string mappingPropertyColumnName;

        /// <summary>
        /// 关联映射字段名
        /// </summary>
        public string MappingPropertyColumnName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(mappingPropertyColumnName))
                {
                    lock (this)
                    {
                        if (string.IsNullOrWhiteSpace(mappingPropertyColumnName))
                        {
                            // The column name comes from whichever of the persistent, link or
                            // query property interfaces the property implements, tested in that
                            // order; any other property type leaves it null and it is retried next
                            // read.
                            if (null != this.MappingProperty)
                            {
                                if (this.MappingProperty is IPersistentPropertyInfo)
                                {
                                    this.mappingPropertyColumnName = (this.MappingProperty as IPersistentPropertyInfo).ColumnName;
                                }
                                else if (this.MappingProperty is ILinkPropertyInfo)
                                {
                                    this.mappingPropertyColumnName = (this.MappingProperty as ILinkPropertyInfo).ColumnName;
                                }
                                else if (this.MappingProperty is IQueryPropertyInfo)
                                {
                                    this.mappingPropertyColumnName = (this.MappingProperty as IQueryPropertyInfo).ColumnName;
                                }
                            }
                        }
                    }
                }
                return mappingPropertyColumnName;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DimRefInfo()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dimInfo">维度</param>
        public DimRefInfo(IDimInfo dimInfo)
        {
            // A null dimension leaves DimName null; otherwise FullName is written straight to the
            // field, so no change event is raised.
            if (dimInfo != null)
            {
                this.dimName = dimInfo.FullName;
            }
        }

        /// <summary>
        /// 获取映射属性信息
        /// </summary>
        /// <returns>映射属性信息</returns>
        private IPropertyInfo GetProperty()
        {
            // Yields null when no name is set, when there is no parent IGroupInfo or it has no
            // entity, or when the entity is neither persistent nor query; otherwise the entity's
            // indexer resolves the name.
            if (string.IsNullOrWhiteSpace(MappingPropertyName))
            {
                return null;
            }
            IEntityInfo entity = null;
            IGroupInfo targetGroupInfo = MetadataUtils.GetParent<IGroupInfo>(this);
            if (targetGroupInfo != null && targetGroupInfo.Entity != null)
            {
                entity = targetGroupInfo.Entity;
            }
            // Persistent is tested before query, so an entity implementing both is searched
            // through the persistent indexer.
            if (entity is IPersistentEntityInfo)
            {
                return (entity as IPersistentEntityInfo)[MappingPropertyName];
            }
            if (entity is IQueryEntityInfo)
            {
                return (entity as IQueryEntityInfo)[MappingPropertyName];
            }
            return null;
        }


    }
}
