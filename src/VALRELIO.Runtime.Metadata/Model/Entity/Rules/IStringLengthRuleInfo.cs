namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// 字符串长度规则
    /// </summary>
    public interface IStringLengthRuleInfo : IRangeRuleInfo<int>
    {
    }
}
