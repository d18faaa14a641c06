/*
 * Describes a validation rule based on a regular expression pattern and a RegexOptions value, both
 * with notifying setters. ToString shows only the pattern. The internal ToDisplayString extension
 * turns the options into a Chinese label for one of three flags.
 */
using System.Text;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 正则表达式的规则
    /// </summary>
    [XStreamAlias("uiRegexRule")]
    public class RegexRuleInfo : ConstraintRuleInfo, IRegexRuleInfo
    {
        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get { return "正则表达式"; }
        }

        /// <summary>
        /// Kept as text; nothing here compiles or checks the pattern, so any string is stored as
        /// given.
        /// </summary>
        private string pattern;
        /// <summary>
        /// 字符正则表达式
        /// </summary>
        public string Pattern
        {
            get
            {
                return pattern;
            }
            set
            {
                if (NotifyEnabled)
                {
                    string oldVal = Pattern;
                    this.pattern = value;
                    OnPropertyChanged("Pattern", oldVal, value);
                }
                else
                {
                    this.pattern = value;
                }
            }
        }

        /// <summary>
        /// Treated as a flags value; ToDisplayString tests it with bit masks.
        /// </summary>
        private RegexOptions options;
        /// <summary>
        /// 正则表达式选项
        /// </summary>
        public RegexOptions Options
        {
            get { return options; }
            set
            {
                if (NotifyEnabled)
                {
                    RegexOptions oldVal = Options;
                    this.options = value;
                    OnPropertyChanged("Options", oldVal, value);
                }
                else
                {
                    this.options = value;
                }
            }
        }

        /// <summary>
        /// The options are not part of this description, and a null pattern leaves just the label.
        /// </summary>
        public override string ToString()
        {
            return "正则: " + pattern;
        }
    }

    /// <summary>
    /// 扩展类型RegexRuleOptions
    /// </summary>
    internal static class RegexOptionsExtensions
    {
        /// <summary>
        /// 扩展类型RegexRuleOptions
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static string ToDisplayString(this RegexOptions options)
        {
            StringBuilder desrip = new StringBuilder();
            // Checks IgnoreCase, then Multiline, then Singleline, and appends the label of the
            // first flag found set in that order. With none of the three set, the result is an
            // empty string.
            if ((options & RegexOptions.IgnoreCase) == RegexOptions.IgnoreCase)
            {
                desrip.Append("忽略大小写");
            }
            else if ((options & RegexOptions.Multiline) == RegexOptions.Multiline)
            {
                desrip.Append("多行模式");
            }
            else if ((options & RegexOptions.Singleline) == RegexOptions.Singleline)
            {
                desrip.Append("单行模式");
            }
            return desrip.ToString();
        }
    }
}
