/*
 * Describes a fact group: the warehouse table it maps to, partition settings, owned lists of
 * measures and dimension references, and the name of the entity it is based on. Scalar setters
 * read the old value, store the new one and raise a property change only while NotifyEnabled is
 * on. The entity object is looked up by name through the metadata engine of the nearest enclosing
 * theme. Changing EntityName clears the held entity reference so it does not stay tied to the
 * previous name.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using System;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 分组信息
    /// </summary>

    [XStreamAlias("group")]
    public class GroupInfo : AbstractMetadataObject, IGroupInfo
    {
        /// <summary>
        /// 对应数据库的fact table
        /// </summary>
		private String dwTable;

        /// <summary>
        /// 对应数据库的fact table
        /// </summary>
        [IdentificationStringDBKeywordValidator]
        [IdentificationStringCSKeywordValidator]
        [NotNullOrEmptyValidator]
        [StringLengthValidator(20)]
        [IdentificationStringBIKeywordValidator]
        [IdentificationStringValidator]
		public String DwTable
        {
            get { return this.dwTable; }
            set
            {
                // The old value is taken through the getter before assignment so the event reports
                // both states; with notification off the field is just overwritten.
                if (this.NotifyEnabled)
                {
                    string oldValue = this.DwTable;
                    this.dwTable = value;
                    this.OnPropertyChanged("DwTable", oldValue, value);
                }
                else
                {
                    this.dwTable = value;
                }
            }
        }

        /// <summary>
        /// 分区类型
        /// </summary>
		private PartitionType partitionType;

        /// <summary>
        /// 分区类型
        /// </summary>
        public PartitionType PartitionType
        {
            get { return this.partitionType; }
            set
            {
                if (this.NotifyEnabled)
                {
                    PartitionType oldValue = this.PartitionType;
                    this.partitionType = value;                    
                    this.OnPropertyChanged("PartitionType", oldValue, value);
                }
                else
                {
                    this.partitionType = value;
                }
            }
        }

        /// <summary>
        /// 分区路径
        /// </summary>
		private String partitionPath;

        /// <summary>
        /// 分区路径
        /// </summary>
		public String PartitionPath
        {
            get { return this.partitionPath; }
            set
            {
                if (this.NotifyEnabled)
                {
                    string oldValue = this.PartitionPath;
                    this.partitionPath = value;
                    this.OnPropertyChanged("PartitionPath", oldValue, value);
                }
                else
                {
                    this.partitionPath = value;
                }
            }
        }

        /// <summary>
        /// 量度集合
        /// </summary>
        private MetadataList<IMeasureInfo> measures;

        /// <summary>
        /// 量度集合
        /// </summary>
		[MetadataListValidator]
		public MetadataList<IMeasureInfo> Measures
        {
            get { return this.measures; }
        }

        /// <summary>
        /// 维度集合
        /// </summary>
        private MetadataList<IDimRefInfo> dims;

        /// <summary>
        /// 维度集合
        /// </summary>
        [GroupRefDimsValidator]
        [MetadataListValidator]
		public MetadataList<IDimRefInfo> Dims
        {
            get { return this.dims; }
        }

        /// <summary>
        /// 实体的名字
        /// </summary>
        private String entityName;

        /// <summary>
        /// 实体的名字
        /// </summary>
        [NotNullOrEmptyValidator]
		public String EntityName
        {
            get { return this.entityName; }
            set
            {
                // Unlike the other setters, the assignment and the reset of the entity reference
                // happen whether or not notification is enabled; only the event depends on
                // NotifyEnabled.
                string oldValue = this.entityName;
                this.entityName = value;
                // Plain string equality: setting the same name keeps the held entity, while any
                // different name, including null versus empty, drops it.
                if (oldValue != this.entityName)
                {
                    this.entity = null;
                }
                if (NotifyEnabled)
                {
                    this.OnPropertyChanged("EntityName", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 实体对象
        /// </summary>
        [XStreamOmitField]
        private Entity.IEntityInfo entity;

        /// <summary>
        /// 实体对象
        /// </summary>
        public Entity.IEntityInfo Entity
        {
            get
            {
                // Checked once without the lock and again inside it, so concurrent readers only
                // contend for the lock when no entity is held.
                if (this.entity == null)
                {
                    lock (this)
                    {
                        // A null, empty or whitespace EntityName skips the lookup and the getter
                        // falls through to return the field.
                        if (this.entity == null && !string.IsNullOrWhiteSpace(this.entityName))
                        {
                            // Resolution needs this group to sit under an IThemeInfo that has an
                            // engine; a detached group, or one whose theme has no engine, gets the
                            // field value instead.
                            IThemeInfo theme = Utils.MetadataUtils.GetParent<IThemeInfo>(this);
                            if (theme != null && theme.Engine != null)
                            {
                                // The engine result is cast directly, so an object found under
                                // that name that is not an IEntityInfo throws
                                // InvalidCastException. The result is returned without being
                                // assigned to the field, so each later read repeats the lookup.
                                return (Entity.IEntityInfo)theme.Engine.GetObject(this.entityName);
                            }
                        }

                    }
                }
                return this.entity;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public GroupInfo()
        {
            // Lists are created here with this group as owner, so Measures and Dims are never
            // null.
            this.measures = new MetadataList<IMeasureInfo>(this, "measures");
            this.dims = new MetadataList<IDimRefInfo>(this, "dims");
        }
    }
}
