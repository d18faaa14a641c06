/*
 * Calculation rule computing a value from an expression over its dependency properties.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IExpressionCalculationRuleInfo : ICalculationInfo
    {
        string Expression { get; set; } // 表达式
        string Dependency { get; set; } // 依赖属性
    }
}
