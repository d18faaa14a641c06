/*
 * Matches a metadata object on one extend-data entry: the entry's value, or DefaultValue when the
 * entry is absent, is compared with Value using the chosen operator. Objects that are not an
 * IMetadataObject are judged by DefaultValue alone. A null on either side is treated as an empty
 * string before comparing.
 */
using System;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl;


namespace VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl
{
    /// <summary>
    /// 扩展属性过滤器
    /// </summary>
    public class ExtdataFilter : IMetadtaFilter
    {
        private string _key;
        private string _value;
        private string _defaultValue;
        private OperatorType _operator;

        public ExtdataFilter(string key, string value, OperatorType operatorType, string defaultValue)
        {
            this._key = key;
            this._value = value;
            this._operator = operatorType;
            this._defaultValue = defaultValue;
        }

        public ExtdataFilter()
        {
        }

        /// <summary>
        /// 扩展属性键
        /// </summary>
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// 扩展属性值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 默认值
        /// 即如果某元数据未填该项扩展属性则认为他的值是DefaultValue属性的值
        /// </summary>
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// 操作符
        /// </summary>
        public OperatorType Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 判断匹配方法
        /// </summary>
        public bool Match(object matchObject)
        {
            //matchObject value will be extend data string value.
            string value = _defaultValue;
            // The entry is read only when HasExtendData reports the key, so metadata that never
            // set it keeps DefaultValue.
            if (matchObject is IMetadataObject)
            {
                IExtendDataList et = ((IMetadataObject)matchObject).ExtData;
                if (et != null && et.HasExtendData(_key))
                {
                    value = et.GetValue(_key);
                }
            }

            //fix the null value to empty.
            value = Escape(value);
            // The escaped value is stored back into the field, so after the first Match a null
            // Value reads as an empty string.
            _value = Escape(_value);
            
            switch (_operator)
            {
                case OperatorType.Equal:
                    return string.Equals(value, _value);

                case OperatorType.NotEqual:
                    return !string.Equals(value, _value);

                case OperatorType.GreatThan:
                    // Ordering uses string.Compare, which compares text rather than numbers: "10"
                    // sorts before "9", so GreatThan returns false for them.
                    return string.Compare(value, _value) > 0;

                case OperatorType.GreatEqual:
                    return string.Compare(value, _value) >= 0;

                case OperatorType.LessThan:
                    return string.Compare(value, _value) < 0;

                case OperatorType.LessEqual:
                    return string.Compare(value, _value) <= 0;

                default:
                    // Operator values not listed above are treated as equality.
                    return string.Equals(value, _value);
            }
        }

        /// <summary>
        /// 过滤空值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string Escape(string value)
        {
            if (value == null)
                return string.Empty;
            return value;
        }
    }
}
