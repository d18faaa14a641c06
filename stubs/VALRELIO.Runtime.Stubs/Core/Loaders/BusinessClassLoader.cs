// Stand-in for the host's business class loader (VALRELIO.Runtime.Core.Loaders) of the VALRELIO application server.
// The core metadata folder is named by the app setting "VALRELIO.CoreMetadataFolder"; a document is the file
// "<fullName>.<anything>" in it (the extension is the root class's alias, e.g. Acme.Crm.Customer.persistentEntity).
using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace VALRELIO.Runtime.Core.Loaders
{
    public static class BusinessClassLoader
    {
        /// <summary>
        /// The stream of the metadata document of the full name in the folder, or null when there is none.
        /// </summary>
        public static Stream GetMetadataStream(string fullName, LoadFolder folder)
        {
            string directory = ConfigurationManager.AppSettings["VALRELIO.CoreMetadataFolder"];
            if (String.IsNullOrEmpty(directory) || !Directory.Exists(directory))
            {
                return null;
            }
            string file = Directory.GetFiles(directory)
                .FirstOrDefault(f => String.Equals(Path.GetFileNameWithoutExtension(f), fullName, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : File.OpenRead(file);
        }
    }
}
