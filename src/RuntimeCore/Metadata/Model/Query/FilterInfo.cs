/*
 * Defines filter grouping and the base filter, a query property name with an Operator. Fixed,
 * parameter and property filters extend the base filter with CompareValue, ParameterName or
 * ComparePropertyName.
 */
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /// <summary>
    /// And is 0 and so the default; Or is 1.
    /// </summary>
    public enum GroupType
    {
        And,
        Or
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IFilterInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string QueryPropertyName
        {
            get;
            set;
        }
        Operator Operator
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IFixedFilterInfo : IFilterInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string CompareValue
        {
            get;
            set;
        }
    }
}
