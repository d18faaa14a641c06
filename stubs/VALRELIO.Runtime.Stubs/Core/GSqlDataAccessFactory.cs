// Stand-in for the GSQL data access factory of the VALRELIO platform runtime, which no registry serves.
// The database is the SQLite file named by the app setting "VALRELIO.GSqlDatabase"; DatabaseFile, when a host sets it, wins.
using System;
using System.Configuration;

namespace VALRELIO.Runtime.Core
{
    public static class GSqlDataAccessFactory
    {
        public static string DatabaseFile { get; set; }

        public static GSqlDataAccess GetDataAccess()
        {
            string file = DatabaseFile ?? ConfigurationManager.AppSettings["VALRELIO.GSqlDatabase"];
            if (String.IsNullOrEmpty(file))
            {
                throw new InvalidOperationException("No GSQL database: set the app setting VALRELIO.GSqlDatabase or GSqlDataAccessFactory.DatabaseFile.");
            }
            return new GSqlDataAccess("Data Source=" + file);
        }
    }
}
