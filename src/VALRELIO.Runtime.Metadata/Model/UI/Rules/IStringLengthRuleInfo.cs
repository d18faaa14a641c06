namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 字符串长度规则
    /// </summary>
    public interface IStringLengthRuleInfo : IRangeRuleInfo<int>
    {
    }
}
