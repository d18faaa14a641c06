/*
 * Describes a date-based level as a reference type plus a list of referenced date level values.
 * The list is created once in the constructor and exposed without a setter, so callers change its
 * contents rather than replace it.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 基于日期的级层信息。
    /// </summary>
    [XStreamAlias("dateLevelInfo")]
    public class DateLevelInfo : LevelInfo, IDateLevelInfo {

        #region 字段定义

        private ReferencedDateLevelType referencedType;
        private MetadataList<IReferencedDateLevelValue> referencedValue;

        #endregion

        /// <summary>
        /// 获取或设置作为基础日期类型。
        /// </summary>
        public ReferencedDateLevelType ReferencedType {
            get { return referencedType; }
            set {
                // The old value is read before assignment so the notification can carry both
                // values; no equality check is made, so every assignment notifies while
                // NotifyEnabled is true.
                ReferencedDateLevelType oldValue = this.ReferencedType;
                this.referencedType = value;
                if (NotifyEnabled) {
                    OnPropertyChanged("ReferencedType", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 获取基于的日期级层值的集合。
        /// </summary>
        [MetadataListValidator]
        public MetadataList<IReferencedDateLevelValue> ReferencedValue {
            get { return this.referencedValue; }
        }

        /// <summary>
        /// 构造器。
        /// </summary>
        public DateLevelInfo(){
            // The list is built with this instance as its owner and the field name
            // referencedValue.
            this.referencedValue = new MetadataList<IReferencedDateLevelValue>(this, "referencedValue");
        }

    }//type_end
}
