// Stand-in for VALRELIO.Runtime.Resources.ResourceBundleManager of the VALRELIO platform runtime, which no registry
// serves. A key is "<bundle>|<name>"; the bundle is the embedded resource "<anything>.<bundle>.resources" of a loaded
// assembly (a .resx compiled into it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace VALRELIO.Runtime.Resources
{
    public static class ResourceBundleManager
    {
        private static readonly Dictionary<string, ResourceManager> bundles = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// The text of the key in the current UI culture; the key itself when the bundle or the name is missing.
        /// </summary>
        public static string GetString(string key)
        {
            int index = key.IndexOf('|');
            string bundle = index < 0 ? String.Empty : key.Substring(0, index);
            string name = key.Substring(index + 1);
            ResourceManager manager = FindBundle(bundle);
            string text = manager == null ? null : manager.GetString(name, CultureInfo.CurrentUICulture);
            return text ?? key;
        }

        private static ResourceManager FindBundle(string bundle)
        {
            lock (bundles)
            {
                ResourceManager manager;
                if (bundles.TryGetValue(bundle, out manager))
                {
                    return manager;
                }
                string suffix = "." + bundle + ".resources";
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                {
                    string resource = assembly.GetManifestResourceNames().FirstOrDefault(r => r.EndsWith(suffix, StringComparison.Ordinal));
                    if (resource != null)
                    {
                        manager = new ResourceManager(resource.Substring(0, resource.Length - ".resources".Length), assembly);
                        break;
                    }
                }
                if (manager != null)
                {
                    bundles.Add(bundle, manager);
                }
                return manager;
            }
        }
    }
}
