// Stand-in for VALRELIO.Runtime.Core.SystemInfo of the VALRELIO platform runtime, which no registry serves.
// The supported cultures come from the app setting "VALRELIO.SupportedCultures" (culture names, comma separated,
// the first is the default); without it, DEFAULT_LANGUAGES. A culture's key is its name in upper case with '_' for '-'.
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;

namespace VALRELIO.Runtime.Core
{
    public class SystemInfo
    {
        public static string[] DEFAULT_LANGUAGES = new string[] { "zh-CN", "en-US" };

        private static readonly SystemInfo instance = new SystemInfo();

        private readonly CultureInfo[] supportedCultures;
        private readonly string[] supportedCultureKeys;

        private SystemInfo()
        {
            string setting = ConfigurationManager.AppSettings["VALRELIO.SupportedCultures"];
            string[] names = String.IsNullOrEmpty(setting)
                ? DEFAULT_LANGUAGES
                : setting.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).ToArray();
            this.supportedCultures = names.Select(n => CultureInfo.GetCultureInfo(n)).ToArray();
            this.supportedCultureKeys = this.supportedCultures.Select(c => this.GetCultureKey(c)).ToArray();
        }

        public static SystemInfo Instance
        {
            get { return instance; }
        }

        public CultureInfo[] SupportedCultures
        {
            get { return (CultureInfo[])this.supportedCultures.Clone(); }
        }

        public string[] SupportedCultureKeys
        {
            get { return (string[])this.supportedCultureKeys.Clone(); }
        }

        public CultureInfo DefaultCulture
        {
            get { return this.supportedCultures[0]; }
        }

        public string DefaultCultureKey
        {
            get { return this.supportedCultureKeys[0]; }
        }

        /// <summary>
        /// The key of the current UI culture when it is supported, else the default key.
        /// </summary>
        public string CurrentCultureKey
        {
            get
            {
                string key = this.GetCultureKey(CultureInfo.CurrentUICulture);
                return this.supportedCultureKeys.Contains(key) ? key : this.DefaultCultureKey;
            }
        }

        public string GetCultureKey(CultureInfo culture)
        {
            return culture.Name.Replace('-', '_').ToUpperInvariant();
        }

        /// <summary>
        /// The supported culture of the key, or null.
        /// </summary>
        public CultureInfo GetCulture(string key)
        {
            int index = Array.FindIndex(this.supportedCultureKeys, k => String.Equals(k, key, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? null : this.supportedCultures[index];
        }
    }
}
