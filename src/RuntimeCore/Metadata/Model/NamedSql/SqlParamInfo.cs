/*
 * Declares an SQL parameter with a data type and a direction, where In is 0 and so the default,
 * Out is 1 and Ref is 2.
 */
using System.Xml.Serialization;
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    public enum DirectionType
    {
        In,
        Out,
        Ref
    }
}
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    public interface ISqlParamInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        DataType ParamDataType
        {
            get;
            set;
        }
        DirectionType Direction
        {
            get;
            set;
        }
    }
}
