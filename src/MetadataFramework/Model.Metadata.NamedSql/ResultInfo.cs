/*
 * Maps one column of a named SQL result to an object property, together with the result's data
 * type and a multilingual flag; serialized as "result". The string and boolean setters store the
 * value and, when NotifyEnabled is true, pass the old and new values to OnPropertyChanged. The
 * data type setter differs by also calling OnOwnerAwareFieldChanged in both branches.
 */
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    [XStreamAlias("result")]
    public class ResultInfo : AbstractMetadataObject ,  IResultInfo
    {
        private string propertyName;
        private string columnName;
        private DataType resultDataType;
        private bool isMultilingual;

        /// <summary>
        /// 属性名字
        /// </summary> 
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                if( NotifyEnabled)
                {
                    // The old value is read straight from the field, while the ResultDataType
                    // setter reads it through the property; both yield the same value here because
                    // the getters just return their fields.
                    string oldValue = this.propertyName;
                    this.propertyName = value;
                    this.OnPropertyChanged("PropertyName", oldValue , value );
                }
                else
                {
                    this.propertyName = value;
                }
            }
        }

        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName
        {
            get 
            { 
                return columnName; 
            }
            set 
            {
                if( NotifyEnabled)
                {
                    string oldValue = this.columnName;
                    this.columnName = value;
                    this.OnPropertyChanged("ColumnName", oldValue , value );
                }
                else
                {
                    this.columnName = value;
                }
            }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        [NotNullOrEmptyValidator]
        [ObjectValidator]
        public DataType ResultDataType
        {
            get 
            {
                return resultDataType; 
            }
            set 
            {
                if( NotifyEnabled)
                {
                    DataType oldValue = ResultDataType;
                    this.resultDataType = value;

                    // Receives the field name "resultDataType" rather than the property name, and
                    // runs before the property change notification.
                    OnOwnerAwareFieldChanged(oldValue, value, "resultDataType");

                    this.OnPropertyChanged("ResultDataType", oldValue, value );
                }
                else
                {
                    // Unlike the other setters, this silent branch still reports the replaced data
                    // type through OnOwnerAwareFieldChanged, so that call never depends on
                    // NotifyEnabled; only OnPropertyChanged is skipped.
                    DataType oldValue = ResultDataType;
                    this.resultDataType = value;

                    OnOwnerAwareFieldChanged(oldValue, value, "resultDataType");
                }
            }
        }

        /// <summary>
        /// Virtual, so subclasses can override how the multilingual flag is read or stored.
        /// </summary>
        public virtual bool IsMultilingual
        {
            get
            {
                return isMultilingual;
            }
            set
            {
                if (NotifyEnabled)
                {
                    bool oldValue = this.IsMultilingual;
                    this.isMultilingual = value;
                    this.OnPropertyChanged("IsMultilingual", oldValue, value);
                }
                else
                {
                    this.isMultilingual = value;
                }
            }
        }
    }
}
