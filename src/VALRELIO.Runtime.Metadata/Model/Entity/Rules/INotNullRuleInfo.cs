namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// 非空规则
    /// </summary>
    public interface INotNullRuleInfo : IConstraintRuleInfo
    {
    }
}
