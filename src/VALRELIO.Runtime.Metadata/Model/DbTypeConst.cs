/*
 * Length and scale limits for database column types and table element names, kept as compile-time
 * integer constants.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    public class DbTypeConst
    {
        public const int BOOLEAN_LEN = 1; //decimal(1, 0)
        public const int CHAR_LEN = 1; //nchar(1)
        public const int DATETIME_LEN = 0; //DateTime

        public const int NUMBER_MAX_LEN = 24;
        public const int NUMBER_MAX_SCALE = 6;

        public const int VARBINARY_MAX_LEN = 2000;
        public const int VARCHAR_MAX_LEN = 4000;
        public const int NVARCHAR_MAX_LEN = 2000;

        public const int TABLE_ELEMENT_NAME_MAX_LEN = 30;
    }
}
