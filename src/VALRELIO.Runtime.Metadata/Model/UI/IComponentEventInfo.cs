/*
 * Event binding on a component: a handler name, a parameter string and the rules attached to it.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IComponentEventInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Handler { get; set; }
        string Param { get; set; }
        MetadataList<IComponentRuleInfo> Rules { get; }
    }
}
