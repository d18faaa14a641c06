/*
 * Range rule on string length with int bounds, serialized as "stringLengthRule". ToString turns
 * both bounds into text for the shared range description.
 */
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("stringLengthRule")]
	#endregion

	public class StringLengthRuleInfo : RangeRuleInfo<int>, IStringLengthRuleInfo
	{
		public override string ToString()
		{
			return "字符串长度:" + GetRangeDiscrip(this.Lower.ToString(), this.LowerBound, this.Upper.ToString(), this.UpperBound, this.IsNegated);
		}
	}
}
