using System;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// Sqlserver->Sqlserver2000
    /// Oracle->Oracle9i,Oracle10G
    /// MySql
    /// </summary>
    public enum DbType
    {
        Boolean = 0, Char = 1, DateTime = 2, Number = 3, VarBinary = 4, VarChar = 5, NVarChar = 6, NClob = 7, Clob = 8, Blob = 9
    }

    public enum BasicDataType
    {
        /// <summary>
        /// 未设置
        /// </summary>
        None = 0,
        /// <summary>
        /// 逻辑
        /// </summary>
        Boolean = 1,
        /// <summary>
        /// 字符
        /// </summary>
        Char = 2,
        /// <summary>
        /// 日期时间
        /// </summary>
        DateTime = 3,
        /// <summary>
        /// 数字
        /// </summary>
        Decimal = 4,
        /// <summary>
        /// 实数
        /// </summary>
        Double = 5,
        /// <summary>
        /// 整数
        /// </summary>
        Integer = 6,
        /// <summary>
        /// 长整形
        /// </summary>
        Long = 7,
        Binary = 21,
        VALRELIOEnum = 22,
        /// <summary>
        /// 文本
        /// </summary>
        String = 23,
        StringClob = 24,
        BinaryBlob = 25,
        Entity = 41,
        Query=42,
        Poco=43,
        DataDict = 44,
        EntityKey=61,
        RuntimeClass = 100
    }
}
