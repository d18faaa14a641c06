/*
 * Uniqueness rule on a property, which extra property names can join to form a composite unique
 * key; serialized as "uniqueRule". The extra names live in an unkeyed list created in the
 * constructor with this rule as owner.
 */
using System;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("uniqueRule")]
	#endregion

	public class UniqueRuleInfo : ConstraintRuleInfo, IUniqueRuleInfo
	{
		public UniqueRuleInfo()
		{
			this.uniquePropertyNames = new NoKeyNotifierList<String>(this, "uniquePropertyNames");
		}

		#region UniquePropertyNames
		
		private NoKeyNotifierList<String> uniquePropertyNames;
		[UniquePropertyNamesValidator]
		public NoKeyNotifierList<String> UniquePropertyNames {
			get {
				return uniquePropertyNames;
			}
		}
		#endregion

		/// <summary>
		/// With no extra names the text says the property alone is unique. Otherwise each extra
		/// name is appended, quoted and comma-separated. For example, property "A" plus "B" gives
		/// 属性 "A","B" 联合唯一.
		/// </summary>
		public override string ToString()
		{
			if (this.uniquePropertyNames == null || this.uniquePropertyNames.Count == 0) {
				return "属性 \"" + PropertyName + "\" 唯一";
			} else {
				var builder = new StringBuilder();
				builder.Append("属性 \"" + PropertyName + "\"");
				foreach (var item in this.uniquePropertyNames) {
					builder.Append(",");
					builder.Append("\"");
					builder.Append(item);
					builder.Append("\"");
				}
				builder.Append(" 联合唯一");
				return builder.ToString();
			}
		}
	}
}
