/*
 * Declares a filter that adds ComparePropertyName, naming a second property to compare with.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IPropertyFilterInfo : IFilterInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string ComparePropertyName
        {
            get;
            set;
        }
    }
}
