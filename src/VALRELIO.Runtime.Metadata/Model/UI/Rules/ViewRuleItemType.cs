/*
 * Targets of view rule items, coded in tens per view kind, with a units digit of 1 marking a child
 * part; for example, 11 is a grid column.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public enum ViewRuleItemType
    {
        None,
        GridViewRuleItem = 10,
        GridViewColumnRuleItem = 11,
        EntityViewRuleItem = 20,
        EntityViewFieldRuleItem = 21,
        ToolBarViewRuleItem = 30,
        ToolBarRuleItem = 40,
        ToolBarItemRuleItem = 41,
        TabRuleItem = 50,
        TabPageRuleItem = 51,
        ActionRuleItem = 60
    }
}
