/*
 * Describes a level backed by a data dictionary that is stored only by its full name. The
 * DataDictInfo getter resolves that name through the metadata engine of the nearest
 * IMetadataEngineAware ancestor and caches the result in a field left out of serialization. The
 * DataDictFullName setter drops that cache whenever the name actually changes.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;
using VALRELIO.Runtime.Metadata.Model.DataDict;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 基于数据字典定义的级层信息。
    /// </summary>
    [XStreamAlias("dataDictLevelInfo")]
    public class DataDictLevelInfo : LevelInfo, IDataDictLevelInfo {

        #region 字段定义

        private string dataDictFullName = null;

        #region [XStreamOmitField]

        /// <summary>
        /// 数据字典。
        /// </summary>
        [XStreamOmitField]
        private IDataDictInfo dataDictInfo = null;

        #endregion

        #endregion

        /// <summary>
        /// 获取一值指示当前级层是否可视。该字典级层一直可视。
        /// </summary>
        public new bool Visible {
            // Declared with new, so it hides rather than overrides the base property: only code
            // holding a DataDictLevelInfo-typed reference gets the constant true.
            get { return true; }
        }

        /// <summary>
        /// 获取或设置数据字典的全名称。
        /// </summary>
        public string DataDictFullName {
            get { return this.dataDictFullName; }
            set {
                string oldValue = this.dataDictFullName;
                this.dataDictFullName = value;
                // Reassigning the same name keeps the resolved dictionary, while the change
                // notification below is raised either way.
                if (oldValue != this.dataDictFullName) {
                    this.dataDictInfo = null;
                }
                if (NotifyEnabled) {
                    OnPropertyChanged("DataDictFullName", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 获取当前级层的数据字典的信息。
        /// </summary>
        public IDataDictInfo DataDictInfo {
            get {
                if (this.dataDictInfo == null) {
                    lock (this) {
                        // A blank name or a missing engine-aware ancestor leaves the cache null,
                        // so the lookup is retried on every read. An object of another type found
                        // under the name also yields null through the as cast.
                        if (this.dataDictInfo == null && !string.IsNullOrWhiteSpace(this.DataDictFullName)) {
                            IMetadataEngineAware mea = this.GetParent<IMetadataEngineAware>();
                            if (mea != null) {
                                this.dataDictInfo = mea.Engine.TryGetObject(this.DataDictFullName) as IDataDictInfo;
                            }
                        }
                    }
                }
                return this.dataDictInfo;
            }
        }
    }//type_end
}
