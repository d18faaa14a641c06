/*
 * Rule with an expression and data source that holds view rule items.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IViewRuleInfo :IRuleInfo
    {
        string Expression { get; set; }
        string DataSource { get; set; }
        MetadataList<IViewRuleItemInfo> Items { get; }
    }
}
