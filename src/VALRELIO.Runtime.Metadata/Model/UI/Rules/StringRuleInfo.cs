/*
 * String-matching rule that holds an operator and a comparison value and raises a change for each
 * only while notifications are on. It describes itself through RuleInfoHelper.OperatorDiscrip.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 字符串规则信息。
    /// </summary>
    [XStreamAlias("uiStringRule")]
    public class StringRuleInfo : ConstraintRuleInfo, IStringRuleInfo
    {
        public override string RuleTypeName
        {
            get
            {
                return "字符串匹配";
            }
        }
        private StringOperator _operator;

        public StringOperator Operator
        {
            get { return _operator; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = this.Operator;
                    _operator = value;
                    OnPropertyChanged("Operator", old, value);
                }
                else
                    _operator = value;
            }
        }

        private string value;

        public string Value
        {
            get { return this.value; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = this.Value;
                    // The setter's parameter shadows the field, so the field is reached through
                    // this.value.
                    this.value = value;
                    OnPropertyChanged("Value", old, value);
                }
                else
                    this.value = value;
            }
        }

        public override string ToString()
        {
            // Looks up the operator's format string and puts the value into its placeholder.
            // Example: Operator StartWith with value "ab" gives 字符:以"ab"开头. An operator with no
            // table entry throws KeyNotFoundException.
            return "字符:" + String.Format(RuleInfoHelper.OperatorDiscrip[this.Operator], value);
        }
    }
}
