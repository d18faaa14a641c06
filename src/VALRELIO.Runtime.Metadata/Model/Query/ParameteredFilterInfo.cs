/*
 * Filter whose right-hand side is a named runtime parameter, which GSqlBuilder writes as prefix +
 * ParameterName + suffix. The getter turns a null name into an empty string. The setter raises a
 * change notification with old and new values only when NotifyEnabled is set.
 */
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /// <summary>
    /// 参数过滤，参数
    /// </summary>
    [XStreamAlias("parameteredFilter")]
    public class ParameteredFilterInfo : FilterInfo,IParameteredFilterInfo
    {
        private string parameterName;

        /// <summary>
        /// 参数名称，在查询运行时中用到
        /// </summary>
        [NotNullOrEmptyValidator(MessageTemplate = "参数名称不能为空")]
        [StringLengthValidator(30, MessageTemplate = "参数【{3}】名称长度不能超过30个字符")]
        public string ParameterName
        {
            get { return this.parameterName ?? string.Empty; }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value is read through the getter, so a null field is reported as an
                    // empty string.
                    string old = ParameterName;
                    this.parameterName = value;
                    OnPropertyChanged("ParameterName", old, value);
                }
                else
                {
                    this.parameterName = value;
                }
            }
        }
    }
}
