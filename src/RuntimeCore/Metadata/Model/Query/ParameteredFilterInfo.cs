/*
 * Declares a filter that adds a settable ParameterName to the base filter.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IParameteredFilterInfo : IFilterInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string ParameterName
        {
            get;
            set;
        }
    }
}
