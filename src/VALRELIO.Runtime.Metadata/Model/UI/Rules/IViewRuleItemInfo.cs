/*
 * One item of a view rule, naming a Target, Property and Value, typed by ViewRuleItemType.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IViewRuleItemInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Target { get; set; }

        string Property { get; set; }
        string Value { get; set; }

        ViewRuleItemType Type { get; set; }
    }
 
}
