/*
 * Describes a service operation's signature through its argument list and return type, along with
 * its transaction handling, an export flag and the operation events attached to it.
 */
using VALRELIO.Runtime.Metadata.Common;

namespace VALRELIO.Runtime.Metadata.Model.Service
{
    public interface IOperationInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        bool IsExport { get; set; }
        MetadataList<IArgumentInfo> Arguments { get; }
        DataType ReturnType { get; set; }
        TransactionType TransactionType { get; set; }
        MetadataList<IOperationEventInfo> OperationEvents { get; }
    }
}
