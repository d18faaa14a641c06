/*
 * Number range rule whose limits are held as strings, with an added NumberType property that
 * notifies on change like the inherited ones.
 */
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
	/// 数字范围验证规则的Model类
	/// </summary>
    [XStreamAlias("uiNumberRangeRule")]
    public class NumberRangeRuleInfo : RangeRuleInfo<string>, INumberRuleInfo
    {
        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get { return "数字范围"; }
        }

        private NumberType numberType;

        /// <summary>
        /// 数字类型
        /// </summary>
        public NumberType NumberType
        {
            get
            {
                return numberType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    NumberType oldVal = this.NumberType;
                    this.numberType = value;
                    OnPropertyChanged("NumberType", oldVal, value);
                }
                else
                {
                    this.numberType = value;
                }
            }
        }

        public override string ToString()
        {
            // Lower and Upper go to RuleInfoHelper as stored, with no number formatting, unlike
            // the date rule; NumberType does not appear in the text.
            return "数值:" + RuleInfoHelper.GetRangeDiscrip(this.Lower, LowerBound, this.Upper, UpperBound, this.IsNegated);
        }
    }
}
