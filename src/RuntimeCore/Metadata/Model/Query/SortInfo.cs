/*
 * Declares a sort entry that names a query property and a SortDirection.
 */
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface ISortInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string QueryPropertyName
        {
            get;
            set;
        }
        SortDirection Direction
        {
            get;
            set;
        }
    }
}
