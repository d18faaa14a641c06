/*
 * Constraint rule checked by an expression, with dependency properties and an actions string.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IExpressionConstraintRuleInfo : IConstraintRuleInfo
    {
        string Dependency { get; set; } // 依赖属性
        string Actions { get; set; }
        string Expression { get; set; } // 表达式
    }
}
