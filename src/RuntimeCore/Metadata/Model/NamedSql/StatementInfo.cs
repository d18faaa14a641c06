/*
 * Declares an SQL statement: a result data type given as a string, an IsCollection flag, the GSql
 * text and a get-only parameter list.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    public interface IStatementInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string ResultDataType
        {
            get;
            set;
        }
        bool IsCollection
        {
            get;
            set;
        }
        string GSql
        {
            get;
            set;
        }
        MetadataList<ISqlParamInfo> Parameters
        {
            get;
        }
    }
}
