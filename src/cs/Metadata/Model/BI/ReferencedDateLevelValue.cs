/*
 * Holds one referenced date level value as a multilingual dictionary that is created on first
 * read, so ValueCollection never returns null.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 基于日期级层的引用值。
    /// </summary>
    [XStreamAlias("dateLevelValue")]
    public class ReferencedDateLevelValue : AbstractMetadataObject, IReferencedDateLevelValue {

        #region 字段定义

        private MultilingualDictionary valueCollection = null;

        #endregion

        /// <summary>
        /// 获取或设置多语言字段的集合。
        /// </summary>
        public MultilingualDictionary ValueCollection {
            get {
                // The getter works on a local copy and returns it. A null field is replaced by a
                // new dictionary owned by this instance under the name valueCollection, and that
                // same instance is stored and returned.
                MultilingualDictionary mValueCollection = this.valueCollection;
                if (mValueCollection == null) {
                    lock (this) {
                        if (mValueCollection == null) {
                            mValueCollection = new MultilingualDictionary(this, "valueCollection");
                            this.valueCollection = mValueCollection;
                        }
                    }
                }
                return mValueCollection;
            }
            set {
                if (NotifyEnabled) {
                    MultilingualDictionary oldValue = this.valueCollection;
                    // Null may be assigned, and the next read then creates a fresh empty
                    // dictionary in its place. The old value sent with the notification is the raw
                    // field, which is null if the collection was never read.
                    this.valueCollection = value;
                    OnPropertyChanged("ValueCollection", oldValue, value);
                } else {
                    this.valueCollection = value;
                }
            }
        }


        /// <summary>
        /// 构造器。
        /// </summary>
        public ReferencedDateLevelValue() {
        }
    }//type_end
}
