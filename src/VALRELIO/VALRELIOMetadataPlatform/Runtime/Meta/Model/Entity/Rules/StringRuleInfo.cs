/*
 * Constraint rule that tests a string property against Value with a StringOperator, serialized as
 * "stringRule".
 */
using System;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("stringRule")]
	#endregion

	public class StringRuleInfo : ConstraintRuleInfo, IStringRuleInfo
	{
		/// <summary>
		/// The @ prefix lets the C# keyword operator serve as the field name.
		/// </summary>
		private StringOperator @operator;
		private string value;

		public StringOperator Operator {
			get {
				return this.@operator;
			}
			set {
				this.@operator = value;
			}
		}
		public string Value {
			get {
				return this.value;
			}
			set {
				this.value = value;
			}
		}
		
		public override string ToString()
		{
			return String.Format(this.@operator.ToDisplayString(), this.value);
		}
	}

	internal static class OperatorExtensions
	{
		/// <summary>
		/// Returns a format string with a {0} slot that ToString fills with Value. For example,
		/// Contains with "ab" gives 包含"ab". Operators without a case throw NotSupportedException.
		/// </summary>
		public static string ToDisplayString(this StringOperator op)
		{
			switch (op) {
				case StringOperator.StartWith:
					return "以\"{0}\"开始";
				case StringOperator.EndWith:
					return "以\"{0}\"结尾";
				case StringOperator.Contains:
					return "包含\"{0}\"";
				case StringOperator.Equal:
					return "等于\"{0}\"";
				case StringOperator.NotEqual:
					return "不等于\"{0}\"";
				default:
					throw new NotSupportedException();
			}
		}
	}
}
