/*
 * Date range rule: it inherits the limits, bound kinds and negation from RangeRuleInfo over
 * DateTime, and supplies only its label and a description.
 */
using System;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 日期范围规则元数据
    /// </summary>
    [XStreamAlias("uiDatetimeRangeRule")]
    public class DateTimeRangeRuleInfo : RangeRuleInfo<DateTime>, IDateTimeRangeRuleInfo
    {
        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get { return "日期范围"; }
        }

        public override string ToString()
        {
            
           // Both limits are formatted with ToShortDateString, which follows the current culture,
           // before RuleInfoHelper builds the range text.
           return "日期:" + RuleInfoHelper.GetRangeDiscrip(this.Lower.ToShortDateString(), LowerBound, this.Upper.ToShortDateString(), UpperBound, this.IsNegated);
        }
    }
}
