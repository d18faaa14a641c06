/*
 * Holds the four strings that say where a dimension level's rows come from: a source name, its
 * key, its value and an optional filter condition. Each property follows the same setter pattern,
 * and all four are virtual so a derived type can replace them. SourceName, SourceKey and
 * SourceValue carry NotNullOrEmptyValidator; Where has no validator, so null is accepted for it.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 维层映射信息。
    /// </summary>
    public class DimTableMapping : LevelInfo, IDimTableDataSource {

        #region 字段定义

        private string sourceName = null;
        private string sourceKey = null;
        private string sourceValue = null;
        private string where = null;

        #endregion

        /// <summary>
        /// 获取或设置数据源名称。
        /// </summary>
        [NotNullOrEmptyValidator]
        public virtual string SourceName {
            get { return this.sourceName; }
            set {
                // The previous value is captured only when notifications are on; with them off the
                // field is simply overwritten. Nothing compares old and new, so assigning the
                // current value still raises a change notification.
                if (NotifyEnabled) {
                    string oldValue = this.SourceName;
                    this.sourceName = value;
                    OnPropertyChanged("SourceName", oldValue, value);
                } else {
                    this.sourceName = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置数据源主键。
        /// </summary>
        [NotNullOrEmptyValidator]
        public virtual string SourceKey {
            get { return this.sourceKey; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.SourceKey;
                    this.sourceKey = value;
                    OnPropertyChanged("SourceKey", oldValue, value);
                } else {
                    this.sourceKey = value;
                }
            }
        }   

        /// <summary>
        /// 获取或设置数据源数值。
        /// </summary>
        [NotNullOrEmptyValidator]
        public virtual string SourceValue {
            get { return this.sourceValue; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.SourceValue;
                    this.sourceValue = value;
                    OnPropertyChanged("SourceValue", oldValue, value);
                } else {
                    this.sourceValue = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置数据源条件。
        /// </summary>
        public virtual string Where {
            get { return this.where; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.Where;
                    this.where = value;
                    OnPropertyChanged("Where", oldValue, value);
                } else {
                    this.where = value;
                }
            }
        }

    }//type_end
}
