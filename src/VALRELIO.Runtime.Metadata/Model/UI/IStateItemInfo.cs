/*
 * Overrides for one referenced item; each is a three-way StateItemType of none, true or false
 * rather than a bool.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IStateItemInfo : IOwnerAware, IInheritSupport
    {
        string ReferenceName { get; set; }
        StateItemType Hidden { get; set; }
        StateItemType Disabled { get; set; }
        StateItemType ReadOnly { get; set; }
    }
}
