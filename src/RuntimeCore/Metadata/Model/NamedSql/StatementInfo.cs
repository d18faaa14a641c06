using VALRELIO.Runtime.Common.Diagnostics;
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
using VALRELIO.Runtime.Metadata.Utility;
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
