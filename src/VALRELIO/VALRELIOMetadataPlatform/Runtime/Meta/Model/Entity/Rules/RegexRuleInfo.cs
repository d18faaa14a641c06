/*
 * Constraint rule holding a regular-expression pattern and RegexOptions, serialized as
 * "regexRule". ToString describes both in Chinese.
 */
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using System.Text.RegularExpressions;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("regexRule")]
	#endregion

	public class RegexRuleInfo : ConstraintRuleInfo, IRegexRuleInfo
	{
		private string pattern;
		private RegexOptions options;

		public string Pattern {
			get {
				return this.pattern;
			}
			set {
				this.pattern = value;
			}
		}
		public RegexOptions Options {
			get {
				return this.options;
			}
			set {
				this.options = value;
			}
		}
		
		public override string ToString()
		{
			return "正则表达式规则。模式: " + this.pattern + ", 选项: " + this.options.ToDisplayString();
		}
	}
	
	internal static class RegexOptionsExtensions
	{
		/// <summary>
		/// Reports at most one option, checked in the order IgnoreCase, Multiline, Singleline.
		/// IgnoreCase combined with Multiline shows only the ignore-case text, and options
		/// containing none of the three give an empty string.
		/// </summary>
		public static string ToDisplayString(this RegexOptions options)
		{
			var builder = new StringBuilder();
			if ((options & RegexOptions.IgnoreCase) == RegexOptions.IgnoreCase) {
				builder.Append("忽略大小写");
			} else if ((options & RegexOptions.Multiline) == RegexOptions.Multiline) {
				builder.Append("多行模式");
			} else if ((options & RegexOptions.Singleline) == RegexOptions.Singleline) {
				builder.Append("单行模式");
			}

			return builder.ToString();
		}
	}
}
