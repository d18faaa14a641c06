// Stand-in for the third-party NVelocity template engine, which no registry serves.
using System.Collections;
using System.Collections.Generic;
using NVelocity.Context;

namespace NVelocity
{
    /// <summary>
    /// The usual context: a table of named values. Names are case-sensitive.
    /// </summary>
    public class VelocityContext : IContext
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public VelocityContext()
        {
        }

        /// <summary>A context that starts with the entries of the dictionary (keys turned into strings).</summary>
        public VelocityContext(IDictionary initial)
        {
            if (initial != null)
            {
                foreach (DictionaryEntry entry in initial)
                {
                    this.Put(entry.Key.ToString(), entry.Value);
                }
            }
        }

        public object Put(string key, object value)
        {
            if (key == null)
            {
                return null;
            }
            object old;
            this.values.TryGetValue(key, out old);
            if (value == null)
            {
                this.values.Remove(key);
            }
            else
            {
                this.values[key] = value;
            }
            return old;
        }

        public object Get(string key)
        {
            object value;
            return key != null && this.values.TryGetValue(key, out value) ? value : null;
        }

        public bool ContainsKey(object key)
        {
            string name = key as string;
            return name != null && this.values.ContainsKey(name);
        }

        public object Remove(object key)
        {
            string name = key as string;
            object old;
            if (name == null || !this.values.TryGetValue(name, out old))
            {
                return null;
            }
            this.values.Remove(name);
            return old;
        }

        public object[] Keys
        {
            get
            {
                object[] keys = new object[this.values.Count];
                int i = 0;
                foreach (string key in this.values.Keys)
                {
                    keys[i++] = key;
                }
                return keys;
            }
        }

        public int Count
        {
            get { return this.values.Count; }
        }
    }
}
