/*
 * Describes a measure: display settings, an aggregation function, a trend, a computed flag, a
 * measure type and condition, the warehouse column it is stored in, and the entity and property it
 * is mapped from. The mapped objects are resolved lazily. Entity comes from the nearest IGroupInfo
 * ancestor, Property is looked up on that entity by SourceProperty, and DataType is derived from
 * Property on every read. Changing SourceEntity clears the entity cache and resets SourceProperty,
 * which in turn clears the property cache, so both are recomputed on the next read.
 */
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using Model = VALRELIO.Runtime.Metadata.Model;
using Model_Entity = VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 度量信息。
    /// </summary>
    [XStreamAlias("measure")]
    public class MeasureInfo : AbstractMetadataObject, IMeasureInfo {

        #region 字段定义

        private string unit = null;
        private string format = null;
        private string expression = null;
        /// <summary>
        /// aggFun, trend and measureType start at their enum default values, since these fields
        /// have no initializer.
        /// </summary>
        private AggFun aggFun;
        private bool isCompute = false;
        private Trend trend;
        private string sourceEntity = null;
        private string sourceProperty = null;
        private string dwField = null;
        private MeasureType measureType;
        private string where = null;

        #region [XStreamOmitField]

        /// <summary>
        /// 数据类型(根据设计实体类的映射属性的操作获取)。
        /// </summary>
        [XStreamOmitField]
        private BasicDataType dataType = default(BasicDataType);

        /// <summary>
        /// 映射设计实体类。
        /// </summary>
        [XStreamOmitField]
        private Model_Entity.IEntityInfo entity = null;

        /// <summary>
        /// 映射设计实体类的属性。
        /// </summary>
        [XStreamOmitField]
        private Model_Entity.IPropertyInfo property = null;

        #endregion

        #endregion

        /// <summary>
        /// 获取或设置单位。
        /// </summary>
        public string Unit {
            get { return this.unit; }
            set {
                // As in the other plain setters of this class, the old value is captured only
                // while notifications are on. No equality check is made, so assigning the current
                // value still notifies.
                if (NotifyEnabled) {
                    string oldValue = this.Unit;
                    this.unit = value;
                    OnPropertyChanged("Unit", oldValue, value);
                } else {
                    this.unit = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置格式化。
        /// </summary>
        public string Format {
            get { return this.format; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.Format;
                    this.format = value;
                    OnPropertyChanged("Format", oldValue, value);
                } else {
                    this.format = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置表达式。
        /// </summary>
        public string Expression {
            get { return this.expression; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.Expression;
                    this.expression = value;
                    OnPropertyChanged("Expression", oldValue, value);
                } else {
                    this.expression = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置度量的聚合函数。
        /// </summary>
        public AggFun AggFun {
            get { return this.aggFun; }
            set {
                if (NotifyEnabled) {
                    AggFun oldValue = this.AggFun;
                    this.aggFun = value;
                    OnPropertyChanged("AggFun", oldValue, value);
                } else {
                    this.aggFun = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置度量的值是否是计算的。
        /// </summary>
        public bool IsCompute {
            get { return this.isCompute; }
            set {
                if (NotifyEnabled) {
                    bool oldValue = this.IsCompute;
                    this.isCompute = value;
                    OnPropertyChanged("IsCompute", oldValue, value);
                } else {
                    this.isCompute = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置度量的趋势。
        /// </summary>
        public Trend Trend {
            get { return this.trend; }
            set {
                if (NotifyEnabled) {
                    Trend oldValue = this.Trend;
                    this.trend = value;
                    OnPropertyChanged("Trend", oldValue, value);
                } else {
                    this.trend = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置实体名。
        /// </summary>
        [OffdesignMeasureNotEmptyValidator]
        public string SourceEntity {
            get { return this.sourceEntity; }
            set {
                string oldValue = this.sourceEntity;
                this.sourceEntity = value;
                // Only a real change clears the entity and resets SourceProperty. That reset goes
                // through the SourceProperty setter, so when NotifyEnabled is true and a property
                // name was set, its change notification is raised before the SourceEntity one.
                // Setting the same entity name keeps both the cached entity and the property name.
                if (oldValue != this.sourceEntity) {
                    this.entity = null;
                    this.SourceProperty = null;
                }
                if (NotifyEnabled) {
                    OnPropertyChanged("SourceEntity", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 获取或设置属性名。
        /// </summary>
        [OffdesignMeasureNotEmptyValidator]
        public string SourceProperty {
            get { return this.sourceProperty; }
            set {
                string oldValue = this.sourceProperty;
                this.sourceProperty = value;
                // Reassigning the same name keeps the resolved property; the notification below is
                // raised either way.
                if (oldValue != this.sourceProperty) {
                    this.property = null;
                }
                if (NotifyEnabled) {
                    OnPropertyChanged("SourceProperty", oldValue, value);
                }
            }
        }

        /// <summary>
        /// DwField is the warehouse column name. Its attributes limit the length to 0 through 30
        /// characters inclusive and apply the listed identifier, keyword and
        /// MeasureDwFieldNotEmptyValidator checks.
        /// </summary>
        [IdentificationStringBIKeywordValidator]
        [StringLengthValidator(0, RangeBoundaryType.Inclusive, 30, RangeBoundaryType.Inclusive)]
        [MeasureDwFieldNotEmptyValidator]
        [IdentificationStringValidator]
        [IdentificationStringDBKeywordValidator]
        [IdentificationStringCSKeywordValidator]
        public string DwField {
            get { return this.dwField; }
            set {
                if (NotifyEnabled) {
                    string oldValue = this.DwField;
                    this.dwField = value;
                    OnPropertyChanged("DwField", oldValue, value);
                } else {
                    this.dwField = value;
                }
            }
        }

        /// <summary>
        /// 获取数据类型(根据设计实体类的映射属性的操作获取)。
        /// </summary>
        public BasicDataType DataType {
            get {
                // Not cached: each read goes through Property. When the property cannot be
                // resolved, the result is BasicDataType.None rather than an error.
                if (Property != null) {
                    return this.Property.DataType.BasicType;
                } else {
                    return BasicDataType.None;
                }
            }
        }

        /// <summary>
        /// 获取或设置度量的类型。
        /// </summary>
        public MeasureType MeasureType {
            get { return measureType; }
            set {
                if (NotifyEnabled) {
                    MeasureType oldValue = this.measureType;
                    this.measureType = value;
                    OnPropertyChanged("MeasureType", oldValue, value);
                } else {
                    this.measureType = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置度量的条件。
        /// </summary>
        public string Where {
            get { return where; }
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

        /// <summary>
        /// 获取映射的设计实体类。
        /// </summary>
        public Model_Entity.IEntityInfo Entity {
            get {
                if (this.entity == null) {
                    lock (this) {
                        // SourceEntity only has to be non-blank here; its text is not used for the
                        // lookup, which returns the Entity of the nearest IGroupInfo ancestor. For
                        // example, any non-blank SourceEntity under a group whose entity is E
                        // yields E. Without such an ancestor the cache stays null and is retried.
                        if (this.entity == null && !string.IsNullOrWhiteSpace(this.SourceEntity)) {
                            IGroupInfo group = this.GetParent<IGroupInfo>();
                            if (group != null) {
                                // Once set, this is cleared only when SourceEntity changes, so a
                                // different group ancestor is not picked up until then.
                                this.entity = group.Entity;
                            }
                        }
                    }
                }
                return this.entity;
            }
        }

        /// <summary>
        /// 获取映射设计实体类的属性。
        /// </summary>
        public Model_Entity.IPropertyInfo Property {
            get {
                if (this.property == null) {
                    lock (this) {
                        // Needs a non-blank SourceProperty and a resolved Entity. The entity's
                        // indexer result is cached, and a null result leaves the lookup to be
                        // retried on the next read.
                        if (this.property == null && !string.IsNullOrWhiteSpace(this.SourceProperty) && this.Entity != null) {
                            this.property = this.Entity[this.SourceProperty];
                        }
                    }
                }
                return this.property;
            }
        }
    }//type_end
}
