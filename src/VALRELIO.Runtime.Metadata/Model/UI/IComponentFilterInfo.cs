/*
 * A query plan filter entry naming a Path, an Operation and a default value, with IsNot for
 * negation; group entries set IsGroup and combine with an And or Or Value.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IComponentFilterInfo : IMetadataObject, IInheritSupport, IOwnerAware
    {
        string Parent { get; set; }
        string CultureKey { get; set; }
        string DefaultValue { get; set; }
        bool IsGroup { get; set; }
        bool IsNot { get; set; }
        string Operation { get; set; }
        string Path { get; set; }
        GroupValue Value { get; set; }
    }
}
