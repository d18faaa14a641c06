/*
 * Constraint rule that compares the ruled property with another property, named by
 * PropertyToCompare, using a ComparisonType; serialized as "propertyComparisionRule". ToString
 * builds a Chinese description from the operator's display text and the other property's name.
 */
using System;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("propertyComparisionRule")]
	#endregion

	public class PropertyComparisionRuleInfo : ConstraintRuleInfo, IPropertyComparisionRuleInfo
	{
		private string propertyToCompare;
		private ComparisonType comparisonOperator;

		[RulePropertyNameValidator]
		public string PropertyToCompare {
			get {
				return this.propertyToCompare;
			}
			set {
				this.propertyToCompare = value;
			}
		}
		public ComparisonType ComparisonOperator {
			get {
				return this.comparisonOperator;
			}
			set {
				this.comparisonOperator = value;
			}
		}
		
		public override string ToString()
		{
			// For example, GreatThan with "EndDate" produces 大于"EndDate"属性的值.
			return this.comparisonOperator.ToDisplayString() + "\"" + this.propertyToCompare + "\"属性的值";
		}
	}

	internal static class ComparisonTypeExtensions
	{
		/// <summary>
		/// Returns the Chinese phrase for each of the six operators. Any other value throws
		/// NotSupportedException, which also makes ToString throw.
		/// </summary>
		public static string ToDisplayString(this ComparisonType type)
		{
			switch (type) {
				case ComparisonType.Equal:
					return "等于";
				case ComparisonType.GreatEqual:
					return "大于等于";
				case ComparisonType.GreatThan:
					return "大于";
				case ComparisonType.LessEqual:
					return "小于等于";
				case ComparisonType.LessThan:
					return "小于";
				case ComparisonType.NotEqual:
					return "不等于";
				default:
					throw new NotSupportedException("不支持的枚举类型：" + type);
			}
		}
	}
}
