/*
 * Describes one operation argument; beyond inherited metadata it carries only its data type.
 */
namespace VALRELIO.Runtime.Metadata.Model.Service
{
    public interface IArgumentInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        DataType DataType { get; set; }
    }
}
