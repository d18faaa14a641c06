// Stand-in for the exception-message cache of the VALRELIO platform runtime (VALRELIO.Runtime.Core), which no
// registry serves. The host's metadata runtime registers a resolver that fills the cache and answers a key.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VALRELIO.Runtime.Core
{
    public static class VALRELIOExceptionMetadatCache
    {
        private static readonly Dictionary<string, string> cache = new Dictionary<string, string>();
        private static Func<string, CultureInfo, IDictionary<string, string>, string> resolver;

        public static void Init(Func<string, CultureInfo, IDictionary<string, string>, string> messageResolver)
        {
            resolver = messageResolver;
        }

        public static void AddMetadata(string key, string value)
        {
            lock (cache)
            {
                cache[key] = value;
            }
        }

        /// <summary>
        /// The message text of the key in the culture, or null when no resolver is registered.
        /// </summary>
        public static string GetMessage(string key, CultureInfo culture)
        {
            var current = resolver;
            if (current == null)
            {
                return null;
            }
            lock (cache)
            {
                return current(key, culture, cache);
            }
        }
    }
}
