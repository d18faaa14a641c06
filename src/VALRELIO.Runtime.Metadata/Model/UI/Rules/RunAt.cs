/*
 * Where a rule runs: Server or All.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public enum RunAt
    {
        Server,
        All
    }
}
