/*
 * Describes a level backed by a metadata enum type that is referenced only by its full name.
 * EnumInfo resolves that name lazily through the engine of the nearest IMetadataEngineAware
 * ancestor and keeps the result in a field excluded from serialization. The EnumFullName setter
 * clears that field when the name changes.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;
using VALRELIO.Runtime.Metadata.Model.Enums;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 基于元数据枚举类型的级层信息。
    /// </summary>
    [XStreamAlias("enumLevelInfo")]
    public class EnumLevelInfo : LevelInfo, IEnumLevelInfo {

        #region 字段定义

        private string enumFullName = null;

        #region [XStreamOmitField]

        /// <summary>
        /// 枚举类型的信息。
        /// </summary>
        [XStreamOmitField]
        private IEnumInfo enumInfo = null;

        #endregion

        #endregion

        /// <summary>
        /// 获取一值指示当前级层是否可视。该级层一直可视。
        /// </summary>
        public new bool Visible {
            // Hidden with new rather than overridden, so a caller typed as LevelInfo reads the
            // base property instead of this constant.
            get { return true; }
        }

        /// <summary>
        /// 获取或设置枚举类型的全名称。
        /// </summary>
        public string EnumFullName {
            get { return this.enumFullName; }
            set {
                string oldValue = this.enumFullName;
                this.enumFullName = value;
                // The getter returns the field just assigned, so this compares the old and new
                // names; setting the same name keeps the cached enum info.
                if (oldValue != this.EnumFullName) {
                    this.enumInfo = null;
                }
                if (NotifyEnabled) {
                    OnPropertyChanged("EnumFullName", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 获取当前级层的枚举类型的信息。
        /// </summary>
        public IEnumInfo EnumInfo {
            get {
                if (this.enumInfo == null) {
                    lock (this) {
                        // With a blank name or no engine-aware ancestor the cache stays null and
                        // the next read tries again. A non-enum object found under the name also
                        // gives null.
                        if (this.enumInfo == null && !string.IsNullOrWhiteSpace(this.EnumFullName)) {
                            IMetadataEngineAware mea = this.GetParent<IMetadataEngineAware>();
                            if (mea != null) {
                                this.enumInfo = mea.Engine.TryGetObject(this.EnumFullName) as IEnumInfo;
                            }
                        }
                    }
                }
                return this.enumInfo;
            }
        }
    }//type_end
}
