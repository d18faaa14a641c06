/*
 * Length rule whose description puts a fixed prefix before the shared range phrase. Example: Lower
 * 2 Inclusive and Upper 10 Exclusive, not negated, read "字符:长度大于等于2,小于10".
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 字符长度规则信息。
    /// </summary>
    [XStreamAlias("uiStringLengthRule")]
    public class StringLengthRuleInfo : RangeRuleInfo<int>, IStringLengthRuleInfo
    {
        public override string RuleTypeName
        {
            get
            {
                return "字符串长度";
            }
        }

        public override string ToString()
        {
            return "字符:长度" + RuleInfoHelper.GetRangeDiscrip(Lower.ToString(), this.LowerBound, Upper.ToString(), this.UpperBound, this.IsNegated);
        }
    }
}
