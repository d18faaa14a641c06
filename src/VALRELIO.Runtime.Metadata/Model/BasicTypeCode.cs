/*
 * Extension that counts a basic data type as simple when its enum value is below 41 or it is
 * DataDict.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model
{
    public static class _BasicTypeCode
    {
        public static bool IsSimpleType(this BasicDataType bdt)
        {
            return (int)bdt < 41 || bdt == BasicDataType.DataDict;
        }
    }
}
