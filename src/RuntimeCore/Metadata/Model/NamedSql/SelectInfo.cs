/*
 * Declares a select statement that names its result map as a string.
 */
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    public interface ISelectInfo : IStatementInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        string ResultMap
        {
            get;
            set;
        }
    }
}
