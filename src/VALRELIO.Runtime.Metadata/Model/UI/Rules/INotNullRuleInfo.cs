namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 非空规则
    /// </summary>
    public interface INotNullRuleInfo : IConstraintRuleInfo
    {
    }
}
