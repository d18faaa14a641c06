/*
 * Root metadata object for a theme that holds its list of measure groups; ObjectType always
 * reports RootObjectType.Theme, matching the RootMetadataObject attribute.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 主题信息。
    /// </summary>
    [XStreamAlias("theme")]
    [RootMetadataObject("theme", RootObjectType.Theme)]
    public class ThemeInfo : AbstractRootMetadataObject, IThemeInfo {

        #region 字段定义

        private MetadataList<IGroupInfo> groups;

        #endregion

        /// <summary>
        /// 获取度量组信息的集合。
        /// </summary>
        [MetadataListValidator]
        public MetadataList<IGroupInfo> Groups {
            get { return this.groups; }
        }

        /// <summary>
        /// 获取元数据元素类型。
        /// </summary>
        public override RootObjectType ObjectType {
            get { return RootObjectType.Theme; }
        }

        /// <summary>
        /// Name is redeclared only to attach the identifier, keyword and non-empty validators;
        /// reads and writes go straight to base.Name.
        /// </summary>
        [IdentificationStringCSKeywordValidator]
        [IdentificationStringDBKeywordValidator]
        [NotNullOrEmptyValidator]
        [IdentificationStringValidator]
        public string Name {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// 构造器。
        /// </summary>
        public ThemeInfo(){
            // The groups list is created once here with this instance as owner. Groups has no
            // setter, so callers edit the list's contents rather than replace it.
            this.groups = new MetadataList<IGroupInfo>(this, "groups");
        }
    }//type_end
}
