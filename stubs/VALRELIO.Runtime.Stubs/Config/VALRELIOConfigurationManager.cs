// Stand-in for the host configuration (VALRELIO.Runtime.Config) of the VALRELIO application server.
// The business configuration folder is named by the app setting "VALRELIO.BizConfigDirectory", else it is the
// "BizConfig" folder beside the program; a host may set it.
using System;
using System.Configuration;
using System.IO;

namespace VALRELIO.Runtime.Config
{
    public static class VALRELIOConfigurationManager
    {
        private static string bizConfigDirectory;

        public static string BizConfigDirectory
        {
            get
            {
                return bizConfigDirectory
                    ?? ConfigurationManager.AppSettings["VALRELIO.BizConfigDirectory"]
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BizConfig");
            }
            set { bizConfigDirectory = value; }
        }
    }
}
