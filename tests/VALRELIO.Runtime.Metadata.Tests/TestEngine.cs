using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Starts the library once, as the host does, over the test assembly's metadata documents (metadata/**).
    /// </summary>
    internal static class TestEngine
    {
        private static readonly object syncRoot = new object();
        private static IMetadataEngine engine;

        public static IMetadataEngine Engine
        {
            get
            {
                // The lock ensures concurrent first reads start the library only once. Every later
                // read returns the same engine.
                lock (syncRoot)
                {
                    if (engine == null)
                    {
                        // The host's startup hook must run before the factory's engine is read.
                        new MetadataEngineStartupListener().OnStart(new RuntimeEventArgs());
                        engine = MetadataEngineFactory.Engine;
                    }
                    return engine;
                }
            }
        }
    }
}
