/*
 * Base for data and view rules, adding only an Enabled flag.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public interface IRuleInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        bool Enabled { get; set; }
    }
}
