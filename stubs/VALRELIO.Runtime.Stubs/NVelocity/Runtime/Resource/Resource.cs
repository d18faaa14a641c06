// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.Runtime.Resource
{
    /// <summary>
    /// Something a resource loader supplied (a template): its name, the encoding it was read with, the loader that
    /// supplied it and that loader's modification stamp at load time.
    /// </summary>
    public class Resource
    {
        public string Name { get; set; }

        public string Encoding { get; set; }

        public long LastModified { get; set; }

        public global::NVelocity.Runtime.Resource.Loader.ResourceLoader ResourceLoader { get; set; }
    }
}
