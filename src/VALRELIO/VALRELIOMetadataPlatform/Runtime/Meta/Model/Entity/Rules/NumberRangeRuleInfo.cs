/*
 * Range rule over numbers stored as strings, with NumberType naming the numeric kind; serialized
 * as "numberRangeRule".
 */
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("numberRangeRule")]
	#endregion

	public class NumberRangeRuleInfo : RangeRuleInfo<string>, INumberRuleInfo
	{
		private NumberType numberType;
		public NumberType NumberType {
			get {
				return this.numberType;
			}
			set {
				this.numberType = value;
			}
		}
		
		/// <summary>
		/// Puts a Chinese label meaning numeric value in front of the shared range description.
		/// </summary>
		public override string ToString()
		{
			return "数值:" + GetRangeDiscrip(this.Lower, this.LowerBound, this.Upper, this.UpperBound, this.IsNegated);
		}
	}
}
