/*
 * A component bound to a Path string; IFormFieldInfo builds on it.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IBaseField : IBaseComponent, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Path { get; set; }
    }
}
