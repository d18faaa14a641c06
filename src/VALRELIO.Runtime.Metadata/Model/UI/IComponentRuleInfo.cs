/*
 * Rule on a component event: a RuleType, a TriggerMode and its content string.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IComponentRuleInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        TriggerMode TriggerMode { get; set; }
        RuleType Type { get; set; }
        string Content { get; set; }
    }
}
