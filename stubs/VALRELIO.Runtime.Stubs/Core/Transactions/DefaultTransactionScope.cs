// Stand-in for VALRELIO.Runtime.Core.Transactions.DefaultTransactionScope of the VALRELIO platform runtime, which no registry serves.
// The GSQL data access opened on this thread inside a scope shares one SQLite connection and its transaction. A scope
// opened inside another joins it; the outermost scope commits on Dispose when it and every inner scope were completed,
// and rolls back otherwise.
using System;
using Mono.Data.Sqlite;

namespace VALRELIO.Runtime.Core.Transactions
{
    public sealed class DefaultTransactionScope : IDisposable
    {
        [ThreadStatic]
        private static DefaultTransactionScope current;

        private readonly DefaultTransactionScope outer;
        private readonly DefaultTransactionScope root;
        private bool completed;

        // held by the outermost scope only
        private SqliteConnection connection;
        private SqliteTransaction transaction;
        private bool doomed;

        public DefaultTransactionScope()
        {
            this.outer = current;
            this.root = this.outer == null ? this : this.outer.root;
            current = this;
        }

        /// <summary>
        /// The innermost scope open on this thread, or null.
        /// </summary>
        internal static DefaultTransactionScope Current
        {
            get { return current; }
        }

        /// <summary>
        /// The scope's connection, opened with its transaction on first use.
        /// </summary>
        internal SqliteConnection GetConnection(string connectionString, out SqliteTransaction transaction)
        {
            DefaultTransactionScope scope = this.root;
            if (scope.connection == null)
            {
                scope.connection = new SqliteConnection(connectionString);
                scope.connection.Open();
                scope.transaction = scope.connection.BeginTransaction();
            }
            transaction = scope.transaction;
            return scope.connection;
        }

        public void Complete()
        {
            this.completed = true;
        }

        public void Dispose()
        {
            current = this.outer;
            if (!this.completed)
            {
                this.root.doomed = true;
            }
            if (this.outer != null || this.connection == null)
            {
                return;
            }
            try
            {
                if (this.doomed)
                {
                    this.transaction.Rollback();
                }
                else
                {
                    this.transaction.Commit();
                }
            }
            finally
            {
                this.connection.Close();
            }
        }
    }
}
