/*
 * A page state: items applied to referenced components, a handler, a business state string, a
 * read-only flag and a Default marker.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IStateInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        bool Default { get; set; }
        NoKeyNotifierList<IStateItemInfo> Items { get; }
        string Handler { get; set; }
        string BizState { get; set; }
        bool PageReadOnly { get; set; }
    }
}
