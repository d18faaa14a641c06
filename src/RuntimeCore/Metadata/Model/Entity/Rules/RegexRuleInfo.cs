/*
 * Declares a regex rule made of a Pattern and a set of flag Options.
 */
using System;
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// Flags combine bitwise; for example, Multiline | IgnoreCase is 6. These values differ from
    /// System.Text.RegularExpressions.RegexOptions, where IgnoreCase is 1 and Singleline is 16, so
    /// a plain cast between the two changes the meaning.
    /// </summary>
    [Flags]
    public enum RegexOptions
    {
        None = 0x0,
        Singleline = 0x1,
        Multiline = 0x2,
        IgnoreCase = 0x4
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface IRegexRuleInfo : IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Pattern
        {
            get;
            set;
        }
        RegexOptions Options
        {
            get;
            set;
        }
    }
}
