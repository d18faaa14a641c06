using System;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 日期时间范围规则
    /// </summary>
    public interface IDateTimeRangeRuleInfo : IRangeRuleInfo<DateTime>
    {
    }
}
