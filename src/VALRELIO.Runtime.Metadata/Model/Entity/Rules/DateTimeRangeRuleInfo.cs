/*
 * A range rule over DateTime values, described in text as dates.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    [XStreamAlias("datetimeRangeRule")]
    public class DateTimeRangeRuleInfo : RangeRuleInfo<DateTime>, IDateTimeRangeRuleInfo
    {
        public override string ToString()
        {
            // Both bounds are formatted as short date strings in the current culture, passed to
            // GetRangeDiscrip, and prefixed with the word for date.
            return "日期:" + GetRangeDiscrip(Lower.ToShortDateString(), LowerBound, Upper.ToShortDateString(), UpperBound, IsNegated);
        }
    }
}
