/*
 * Declares the base rule: a get-only list of event names, the name of the ruled property, where
 * the rule runs, and an Enable flag.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// Server is 0 and so the default; All is 1.
    /// </summary>
    public enum RunAt
    {
        Server,
        All
    }
    public interface IRuleInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        NoKeyNotifierList<string> Events
        {
            get;
        }
        string PropertyName
        {
            get;
            set;
        }
        RunAt RunAt
        {
            get;
            set;
        }
        bool Enable
        {
            get;
            set;
        }
    }
}
