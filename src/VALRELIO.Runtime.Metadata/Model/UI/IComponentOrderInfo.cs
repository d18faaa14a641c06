/*
 * A query plan sort entry: a Path, direction through IsDesc, and an integer Order.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IComponentOrderInfo: IMetadataObject, IInheritSupport, IOwnerAware
    {
        int Order { get; set; }
        string Path { get; set; }
        string CultureKey { get; set; }
        bool IsDesc { get; set; }
    }
}
