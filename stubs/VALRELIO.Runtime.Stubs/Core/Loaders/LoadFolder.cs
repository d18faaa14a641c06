// Stand-in for the host's business class loader (VALRELIO.Runtime.Core.Loaders) of the VALRELIO application server.
namespace VALRELIO.Runtime.Core.Loaders
{
    public enum LoadFolder
    {
        /// <summary>
        /// The folder of the core (system) copies of the metadata documents.
        /// </summary>
        CoreMetadataFolder
    }
}
