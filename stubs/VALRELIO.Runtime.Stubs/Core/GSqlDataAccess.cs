// Stand-in for the GSQL data access of the VALRELIO platform runtime, which no registry serves.
// Runs GSQL on SQLite (Mono.Data.Sqlite). Of GSQL it translates what its callers write: now() and ":name" parameters
// (SQLite reads those as they are); integer scalars come back as Int32, as the platform's data access returns COUNT.
// Inside a DefaultTransactionScope it uses the scope's connection and transaction.
using System;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using VALRELIO.Runtime.Core.Transactions;

namespace VALRELIO.Runtime.Core
{
    public class GSqlDataAccess
    {
        private static readonly Regex NowFunction = new Regex(@"\bnow\(\s*\)", RegexOptions.IgnoreCase);

        private readonly string connectionString;
        private SqliteConnection connection;
        private SqliteTransaction transaction;
        private bool ownsConnection;

        internal GSqlDataAccess(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void OpenDatabase()
        {
            DefaultTransactionScope scope = DefaultTransactionScope.Current;
            this.ownsConnection = scope == null;
            if (this.ownsConnection)
            {
                this.connection = new SqliteConnection(this.connectionString);
                this.connection.Open();
            }
            else
            {
                this.connection = scope.GetConnection(this.connectionString, out this.transaction);
            }
        }

        public void CloseDatabase()
        {
            if (this.ownsConnection && this.connection != null)
            {
                this.connection.Close();
            }
            this.connection = null;
            this.transaction = null;
        }

        public IDataReader SelectReader(string sql, params DataParameter[] parameters)
        {
            return this.CreateCommand(sql, parameters).ExecuteReader();
        }

        public object SelectScalar(string sql, params DataParameter[] parameters)
        {
            object value = this.CreateCommand(sql, parameters).ExecuteScalar();
            return value is long ? Convert.ToInt32(value) : value;
        }

        public int ExecuteNonQuery(string sql, params DataParameter[] parameters)
        {
            return this.CreateCommand(sql, parameters).ExecuteNonQuery();
        }

        private SqliteCommand CreateCommand(string sql, DataParameter[] parameters)
        {
            SqliteCommand command = this.connection.CreateCommand();
            command.Transaction = this.transaction;
            command.CommandText = NowFunction.Replace(sql, "CURRENT_TIMESTAMP");
            foreach (DataParameter parameter in parameters)
            {
                SqliteParameter sqliteParameter = parameter.DbType.HasValue
                    ? new SqliteParameter(parameter.Name, parameter.DbType.Value)
                    : new SqliteParameter(parameter.Name);
                sqliteParameter.Value = parameter.Value ?? DBNull.Value;
                command.Parameters.Add(sqliteParameter);
            }
            return command;
        }
    }
}
