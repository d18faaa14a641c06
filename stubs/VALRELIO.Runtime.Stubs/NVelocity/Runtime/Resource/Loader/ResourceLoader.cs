// Stand-in for the third-party NVelocity template engine, which no registry serves.
using System.IO;
using Commons.Collections;

namespace NVelocity.Runtime.Resource.Loader
{
    /// <summary>
    /// A source of templates. The engine creates one per name in "resource.loader", from the class named by
    /// "&lt;name&gt;.resource.loader.class", and calls Init with the "&lt;name&gt;.resource.loader.*" properties
    /// (prefix removed, e.g. "path").
    /// </summary>
    public abstract class ResourceLoader
    {
        public abstract void Init(ExtendedProperties configuration);

        /// <summary>The stream of the named resource; null or a ResourceNotFoundException when this loader has none.</summary>
        public abstract Stream GetResourceStream(string source);

        /// <summary>Whether the resource changed since it was loaded (the engine then reloads it).</summary>
        public abstract bool IsSourceModified(global::NVelocity.Runtime.Resource.Resource resource);

        public abstract long GetLastModified(global::NVelocity.Runtime.Resource.Resource resource);
    }
}
