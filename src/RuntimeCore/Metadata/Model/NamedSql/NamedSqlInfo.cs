/*
 * Declares a named SQL root object that holds get-only lists of result maps and statements; select
 * statements refer to a result map by its string name.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
using VALRELIO.Runtime.Metadata.Model.Table;
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    public interface INamedSqlInfo : IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        MetadataList<IResultMapInfo> ResultMaps
        {
            get;
        }
        MetadataList<IStatementInfo> Statements
        {
            get;
        }
    }
}
