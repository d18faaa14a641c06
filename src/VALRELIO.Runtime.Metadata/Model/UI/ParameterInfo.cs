/*
 * Describes one function parameter: whether it is a collection, its default value held as a
 * string, and its type. Each setter captures the old value and raises OnPropertyChanged only while
 * NotifyEnabled is true.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 表示参数信息。
    /// </summary>
    [XStreamAlias("param")]
    public class ParameterInfo : AbstractMetadataObject, IParameterInfo
    {
        /// <summary>
        /// 获得或设置一个值，该值指示是否为集合。
        /// </summary>
        private bool isCollection;

        public bool IsCollection
        {
            get { return isCollection; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = isCollection;
                    isCollection = value;
                    OnPropertyChanged("IsCollection", old, value);
                }
                else isCollection = value;
            }
        }

        /// <summary>
        /// Starts as the empty string rather than null, although the setter can still store null.
        /// </summary>
        private string value = String.Empty;
        /// <summary>
        /// 获得或设置默认值。
        /// </summary>
        public string Value
        {
            get { return this.value; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = this.value;
                    // The field must be qualified with this, because the bare name value inside
                    // this setter is the incoming argument.
                    this.value = value;
                    OnPropertyChanged("Value", old, value);
                }
                else this.value = value;
            }
        }

        /// <summary>
        /// A new parameter defaults to ParameterType.String.
        /// </summary>
        private ParameterType type = ParameterType.String;
        /// <summary>
        /// 获得或设置类型
        /// </summary>
        public ParameterType Type
        {
            get { return type; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = type;
                    type = value;
                    OnPropertyChanged("Type", old, value);
                }
                else type = value;
            }
        }
    }
}
