/*
 * Defines the SimpleDataType codes and the result mapping interface, which pairs a property name
 * with a column name, a DataType and a multilingual flag.
 */
using System;
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    /// <summary>
    /// The values are explicit in groups: Boolean 1 through Long 7, Binary 21, String 23,
    /// StringClob 24, BinaryBlob 25, DataTable 31 and DataSet 32. None is 0 and so the default.
    /// </summary>
    public enum SimpleDataType
    {
        None = 0,
        Boolean = 1,
        Char,
        DateTime,
        Decimal,
        Double,
        Integer,
        Long,
        Binary = 21,
        String = 23,
        StringClob,
        BinaryBlob,
        DataTable = 31,
        DataSet,
    }
}
namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    public interface IResultInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string PropertyName
        {
            get;
            set;
        }
        string ColumnName
        {
            get;
            set;
        }
        DataType ResultDataType
        {
            get;
            set;
        }
        bool IsMultilingual
        {
            get;
            set;
        }
    }
}
