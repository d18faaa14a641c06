// Stand-in for Commons.Collections.ExtendedProperties, the configuration table of the third-party NVelocity template
// engine, which no registry serves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Commons.Collections
{
    /// <summary>
    /// A table of configuration properties. A key holds one value or a list of values. A string value that contains
    /// commas is split into a list at the commas (items trimmed), so a single value that must hold a comma is written
    /// with ';' instead (as the callers do with assembly-qualified loader class names).
    /// </summary>
    public class ExtendedProperties
    {
        private readonly Dictionary<string, object> table = new Dictionary<string, object>(StringComparer.Ordinal);
        private readonly List<string> keys = new List<string>();

        /// <summary>Replaces the value(s) of the key.</summary>
        public void SetProperty(string key, object value)
        {
            this.ClearProperty(key);
            this.AddProperty(key, value);
        }

        /// <summary>Adds the value(s) to the key; a key that already has a value becomes a list.</summary>
        public void AddProperty(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            foreach (object item in Split(value))
            {
                object current;
                if (!this.table.TryGetValue(key, out current))
                {
                    this.table[key] = item;
                    this.keys.Add(key);
                }
                else if (current is ArrayList)
                {
                    ((ArrayList)current).Add(item);
                }
                else
                {
                    this.table[key] = new ArrayList { current, item };
                }
            }
        }

        public void ClearProperty(string key)
        {
            if (key != null && this.table.Remove(key))
            {
                this.keys.Remove(key);
            }
        }

        public bool ContainsKey(string key)
        {
            return key != null && this.table.ContainsKey(key);
        }

        /// <summary>The raw value: a single object, an ArrayList for several values, or null.</summary>
        public object GetProperty(string key)
        {
            object value;
            return key != null && this.table.TryGetValue(key, out value) ? value : null;
        }

        public string GetString(string key)
        {
            return this.GetString(key, null);
        }

        /// <summary>The (first) value as a string, or the default.</summary>
        public string GetString(string key, string defaultValue)
        {
            object value = this.GetProperty(key);
            ArrayList list = value as ArrayList;
            if (list != null)
            {
                value = list.Count > 0 ? list[0] : null;
            }
            return value == null ? defaultValue : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>All values of the key as a new list; empty when the key is absent.</summary>
        public ArrayList GetVector(string key)
        {
            object value = this.GetProperty(key);
            if (value == null)
            {
                return new ArrayList();
            }
            ArrayList list = value as ArrayList;
            return list != null ? new ArrayList(list) : new ArrayList { value };
        }

        public string[] GetStringArray(string key)
        {
            ArrayList list = this.GetVector(key);
            string[] result = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                result[i] = Convert.ToString(list[i], CultureInfo.InvariantCulture);
            }
            return result;
        }

        public int GetInt(string key, int defaultValue)
        {
            int result;
            string text = this.GetString(key);
            return text != null && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result)
                ? result : defaultValue;
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            string text = this.GetString(key);
            if (text == null)
            {
                return defaultValue;
            }
            text = text.Trim();
            if (text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase) || text == "1")
            {
                return true;
            }
            if (text.Equals("false", StringComparison.OrdinalIgnoreCase) || text.Equals("no", StringComparison.OrdinalIgnoreCase) || text == "0")
            {
                return false;
            }
            return defaultValue;
        }

        /// <summary>
        /// The properties whose keys start with "prefix.", with that prefix removed from their keys
        /// (e.g. Subset("file.resource.loader") holds "path" and "class"). Empty when none match.
        /// </summary>
        public ExtendedProperties Subset(string prefix)
        {
            ExtendedProperties result = new ExtendedProperties();
            string start = prefix + ".";
            foreach (string key in this.keys)
            {
                if (key.StartsWith(start, StringComparison.Ordinal) && key.Length > start.Length)
                {
                    object value = this.table[key];
                    ArrayList list = value as ArrayList;
                    result.AddProperty(key.Substring(start.Length), list != null ? (object)new ArrayList(list) : value);
                }
            }
            return result;
        }

        /// <summary>The keys, in the order they were first added.</summary>
        public IEnumerable<string> Keys
        {
            get { return this.keys.ToArray(); }
        }

        public int Count
        {
            get { return this.keys.Count; }
        }

        private static IEnumerable<object> Split(object value)
        {
            if (value == null)
            {
                yield break;
            }
            string text = value as string;
            if (text != null)
            {
                if (text.IndexOf(',') < 0)
                {
                    yield return text.Trim();
                    yield break;
                }
                foreach (string part in text.Split(','))
                {
                    string item = part.Trim();
                    if (item.Length > 0)
                    {
                        yield return item;
                    }
                }
                yield break;
            }
            ICollection collection = value as ICollection;
            if (collection != null)
            {
                foreach (object item in collection)
                {
                    foreach (object inner in Split(item))
                    {
                        yield return inner;
                    }
                }
                yield break;
            }
            yield return value;
        }
    }
}
