/*
 * Range rule with string bounds plus a NumberType.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface INumberRuleInfo : IRangeRuleInfo<string>
    {
        NumberType NumberType { get; set; }    
    }
}
