/*
 * Length and scale limits for metadata data types, kept as compile-time integer constants.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    public class DataTypeConst
    {
        public const int CHAR_LEN = 1; //nchar(1)
        public const int BOOLEAN_LEN = 1; //decimal(1, 0)
        public const int DATETIME_LEN = 0; //DateTime
        /// <summary>
        /// The decimal and double types share the same limits: a length of 20 and a scale of 6.
        /// </summary>
        public const int DECIMAL_MAX_LEN = 20;  //decimal(20, 6)
        public const int DECIMAL_MAX_SCALE = 6;  //decimal(20, 6)
        public const int DOUBLE_MAX_LEN = 20;
        public const int DOUBLE_MAX_SCALE = 6;

        public const int INTEGER_LEN = 10;
        public const int LONG_LEN = 19;

        public const int BINARY_MAX_LEN = 2000;
        public const int GTPENUM_LEN = 50;
        public const int STRING_UNICODE_MAX_LEN = 2000;
        public const int STRING_NOT_UNICODE_MAX_LEN = 4000;
    }
}
