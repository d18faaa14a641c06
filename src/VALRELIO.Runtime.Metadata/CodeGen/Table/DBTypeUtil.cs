/*
 * Turns the column's DbType, Length and Scale into a SQL type string. DbType values without a case
 * here give an empty string.
 */
using System;


namespace VALRELIO.Runtime.Metadata.CodeGen.Table
{
    public class DBTypeUtil
    {
        public static String GetDBType(VALRELIO.Runtime.Metadata.Model.Table.IDataColumnInfo columnInfo)
        {
            VALRELIO.Runtime.Metadata.Model.DbType type = columnInfo.DbType;
            int length = columnInfo.Length;
            int scale = columnInfo.Scale;
            String re = string.Empty;
            switch (type)
            {
                case VALRELIO.Runtime.Metadata.Model.DbType.Number:
                    // Example: Length 10 and Scale 2 give "NUMBER(10,2)".
                    re = "NUMBER(" + length + "," + scale + ")";
                    break;
                case VALRELIO.Runtime.Metadata.Model.DbType.Char:
                case VALRELIO.Runtime.Metadata.Model.DbType.VarChar:
                case VALRELIO.Runtime.Metadata.Model.DbType.VarBinary:
                case VALRELIO.Runtime.Metadata.Model.DbType.NVarChar:
                    // The enum name in upper case, followed by the length, so VarChar with Length
                    // 50 gives "VARCHAR(50)" and NVarChar gives "NVARCHAR(50)"; Scale is not used.
                    re = type.ToString().ToUpper() + "(" + length + ")";
                    break;
                case VALRELIO.Runtime.Metadata.Model.DbType.DateTime:
                    re = "DATETIME";
                    break;
                case VALRELIO.Runtime.Metadata.Model.DbType.NClob:
                    re = "NCLOB";
                    break;
                case VALRELIO.Runtime.Metadata.Model.DbType.Clob:
                    re = "CLOB";
                    break;
                case VALRELIO.Runtime.Metadata.Model.DbType.Blob:
                    re = "BLOB";
                    break;
                case VALRELIO.Runtime.Metadata.Model.DbType.Boolean:
                    re = "BOOLEAN";
                    break;
            }
            return re;
        }
    }
}
