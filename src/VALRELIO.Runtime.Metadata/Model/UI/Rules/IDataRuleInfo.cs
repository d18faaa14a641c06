/*
 * Rule bound to a property of a data source; RuleTypeName is read-only.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IDataRuleInfo :IRuleInfo
    {
        string PropertyName { get; set; } 
        string DataSource { get; set; }
        bool IsRef { get; set; }

        string RuleTypeName { get; }
    }
}
