/*
 * A parameter with a ParameterType, a string value and a collection flag.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IParameterInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        ParameterType Type { get; set; }
        string Value { get; set; }
        bool IsCollection { get; set; }
    }
}
