/*
 * Constraint comparing this rule's property against PropertyToCompare with a ComparisonType,
 * showing TargetPropertyAlias for the other property.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 与另个属性比较大小，如：上报数量小于等于库存数量
    /// </summary>
    public interface IPropertyComparisionRuleInfo : IConstraintRuleInfo
    {
        string PropertyToCompare { get; set; } // 待比较属性
        ComparisonType ComparisonOperator { get; set; }
        MultilingualField TargetPropertyAlias { get; set; }  // 目标属性的显示名称
    }
}
