// Stand-in for the GSQL statement parameter of the VALRELIO platform runtime, which no registry serves.
using System.Data;

namespace VALRELIO.Runtime.Core
{
    public class DataParameter
    {
        public DataParameter(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public DataParameter(string name, object value, DbType dbType)
            : this(name, value)
        {
            this.DbType = dbType;
        }

        /// <summary>
        /// The name as the statement writes it, e.g. ":name".
        /// </summary>
        public string Name { get; private set; }

        public object Value { get; private set; }

        public DbType? DbType { get; private set; }
    }
}
