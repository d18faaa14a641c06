/*
 * Describes a business dimension as a root metadata object: a dimension type plus owned lists of
 * hierarchies and levels. The base Name is redeclared only so identifier validators can be
 * attached to it. Property writes raise change notifications only while NotifyEnabled is on.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 维度信息接口实现
    /// </summary>
	[RootMetadataObject("dim", RootObjectType.BusinessDimension)]
    [XStreamAlias("dim")]
    public class DimInfo : AbstractRootMetadataObject, IDimInfo
    {
        private DimType dimType;

        private MetadataList<IHieInfo> hieInfos;

        private MetadataList<ILevelInfo> levelInfos;

        /// <summary>
        /// 类型,时间|普通
        /// </summary>
        public DimType DimType
        {
            get { return this.dimType; }
            set
            {
                // With notification off the field is set silently, so no listener sees the change.
                if (this.NotifyEnabled)
                {
                    // The old value is read before the overwrite so the event carries both the
                    // previous and the new type.
                    DimType oldValue = this.DimType;
                    this.dimType = value;
                    this.OnPropertyChanged("DimType", oldValue, value);
                }
                else
                {
                    this.dimType = value;
                }
            }
        }
        /// <summary>
        /// 层次集合
        /// </summary>
        [MetadataListValidator]
        public MetadataList<IHieInfo> HieInfos
        {
            get { return this.hieInfos; }
        }
        /// <summary>
        /// 级别集合
        /// </summary>
        [MetadataListValidator]
        public MetadataList<ILevelInfo> LevelInfos
        {
            get { return this.levelInfos; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [NotNullOrEmptyValidator]
        [IdentificationStringDBKeywordValidator]
        [IdentificationStringCSKeywordValidator]
        [IdentificationStringValidator]
        public new string Name
        {
            // Storage stays in the base class; this redeclaration exists so the validator
            // attributes above apply to the name.
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override RootObjectType ObjectType
        {
            // Fixed regardless of state, matching the BusinessDimension type given in the class
            // attribute.
            get { return RootObjectType.BusinessDimension; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DimInfo()
        {
            // Both lists are created with this object as owner and a fixed name; the fields are
            // assigned nowhere else, so the list getters never return null.
            this.hieInfos = new MetadataList<IHieInfo>(this, "hieInfos");
            this.levelInfos = new MetadataList<ILevelInfo>(this, "levelInfos");
        }


    }
}
