// Stand-in for the third-party NVelocity template engine, which no registry serves.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Commons.Collections;
using NVelocity.Context;
using NVelocity.Exception;
using NVelocity.Runtime.Parser;
using NVelocity.Runtime.Resource.Loader;

namespace NVelocity.App
{
    /// <summary>
    /// A template engine: configured with properties, then asked for templates by name.
    /// Properties honoured:
    /// <list type="bullet">
    /// <item>resource.loader: the loader names, tried in this order (default "file").</item>
    /// <item>&lt;name&gt;.resource.loader.class: the loader's type name (assembly-qualified; ';' stands for ','); a
    /// "file" loader without one is a FileResourceLoader. Init gets every &lt;name&gt;.resource.loader.* property
    /// without that prefix (e.g. "path").</item>
    /// <item>file.resource.loader.path: the folders of the file loader (default ".").</item>
    /// <item>&lt;name&gt;.resource.loader.cache: true keeps the loaded templates; otherwise a template is reloaded
    /// when its loader's IsSourceModified says so.</item>
    /// <item>input.encoding: how template bytes are read when GetTemplate gets no encoding (default UTF-8).</item>
    /// <item>velocimacro.library: templates whose #macros every template can call (default VM_global_library.vm, if it exists).</item>
    /// <item>directive.foreach.counter.name (velocityCount), directive.foreach.counter.initial.value (1),
    /// directive.foreach.iterator.name (velocityHasNext), directive.parse.max.depth (10), velocimacro.max.depth (20).</item>
    /// </list>
    /// Properties set after Init take effect at the next GetTemplate, which then initialises again.
    /// </summary>
    public class VelocityEngine
    {
        private const string DefaultLibrary = "VM_global_library.vm";

        private readonly object sync = new object();
        private readonly ExtendedProperties properties = new ExtendedProperties();
        private readonly List<LoaderEntry> loaders = new List<LoaderEntry>();
        private readonly Dictionary<string, Template> templates = new Dictionary<string, Template>(StringComparer.Ordinal);
        private readonly ConcurrentDictionary<string, Macro> libraryMacros = new ConcurrentDictionary<string, Macro>(StringComparer.Ordinal);
        private bool initialized;
        private bool stale;
        private string inputEncoding = "UTF-8";

        public VelocityEngine()
        {
            this.CounterName = "velocityCount";
            this.HasNextName = "velocityHasNext";
            this.CounterInitialValue = 1;
            this.ParseMaxDepth = 10;
            this.MacroMaxDepth = 20;
        }

        internal string CounterName { get; private set; }

        internal string HasNextName { get; private set; }

        internal int CounterInitialValue { get; private set; }

        internal int ParseMaxDepth { get; private set; }

        internal int MacroMaxDepth { get; private set; }

        #region configuration

        /// <summary>Replaces the value(s) of a property (a string with commas is a list).</summary>
        public void SetProperty(string key, object value)
        {
            lock (this.sync)
            {
                this.properties.SetProperty(key, value);
                this.stale = this.initialized;
            }
        }

        /// <summary>Adds a value to a property (several values make a list, e.g. velocimacro.library).</summary>
        public void AddProperty(string key, object value)
        {
            lock (this.sync)
            {
                this.properties.AddProperty(key, value);
                this.stale = this.initialized;
            }
        }

        /// <summary>
        /// Creates the resource loaders from the properties and loads the macro libraries. Throws VelocityException
        /// for a loader that cannot be created, ParseErrorException for a macro library that does not parse.
        /// </summary>
        public void Init()
        {
            lock (this.sync)
            {
                this.Configure();
            }
        }

        private void Configure()
        {
            this.loaders.Clear();
            this.templates.Clear();
            this.libraryMacros.Clear();
            this.initialized = true;
            this.stale = false;

            this.inputEncoding = this.properties.GetString("input.encoding", "UTF-8");
            this.CounterName = this.properties.GetString("directive.foreach.counter.name", "velocityCount");
            this.HasNextName = this.properties.GetString("directive.foreach.iterator.name", "velocityHasNext");
            this.CounterInitialValue = this.properties.GetInt("directive.foreach.counter.initial.value", 1);
            this.ParseMaxDepth = this.properties.GetInt("directive.parse.max.depth", 10);
            this.MacroMaxDepth = this.properties.GetInt("velocimacro.max.depth", 20);

            string[] names = this.properties.GetStringArray("resource.loader");
            if (names.Length == 0)
            {
                names = new[] { "file" };
            }
            foreach (string name in names)
            {
                ExtendedProperties configuration = this.properties.Subset(name + ".resource.loader");
                string className = configuration.GetString("class");
                ResourceLoader loader;
                if (className == null)
                {
                    if (!string.Equals(name, "file", StringComparison.OrdinalIgnoreCase))
                    {
                        throw new VelocityException("Resource loader '" + name + "' has no " + name + ".resource.loader.class");
                    }
                    loader = new FileResourceLoader();
                }
                else
                {
                    loader = CreateLoader(className);
                }
                if (loader is FileResourceLoader && !configuration.ContainsKey("path"))
                {
                    configuration.SetProperty("path", ".");
                }
                loader.Init(configuration);
                this.loaders.Add(new LoaderEntry(loader, configuration.GetBoolean("cache", false)));
            }

            bool configured = this.properties.ContainsKey("velocimacro.library");
            string[] libraries = configured ? this.properties.GetStringArray("velocimacro.library") : new[] { DefaultLibrary };
            ParseErrorException firstError = null;
            foreach (string library in libraries)
            {
                try
                {
                    Template template = this.Load(library, this.inputEncoding);
                    foreach (Macro macro in template.Macros.Values)
                    {
                        this.libraryMacros[macro.Name] = macro;
                    }
                }
                catch (ResourceNotFoundException e)
                {
                    if (configured)
                    {
                        Trace.TraceWarning("NVelocity: macro library '" + library + "' not found: " + e.Message);
                    }
                }
                catch (ParseErrorException e)
                {
                    firstError = firstError ?? e;
                }
            }
            if (firstError != null)
            {
                throw firstError;
            }
        }

        private static ResourceLoader CreateLoader(string className)
        {
            string typeName = className.Replace(';', ',').Trim();
            Type type = Type.GetType(typeName, false);
            if (type == null)
            {
                string bareName = typeName.Split(',')[0].Trim();
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(bareName, false);
                    if (type != null)
                    {
                        break;
                    }
                }
            }
            if (type == null)
            {
                throw new VelocityException("Resource loader class '" + className + "' not found");
            }
            if (!typeof(ResourceLoader).IsAssignableFrom(type))
            {
                throw new VelocityException("'" + type.FullName + "' is not a " + typeof(ResourceLoader).FullName);
            }
            return (ResourceLoader)Activator.CreateInstance(type);
        }

        private void EnsureInitialized()
        {
            if (!this.initialized || this.stale)
            {
                this.Configure();
            }
        }

        #endregion

        #region templates

        /// <summary>The template, read with input.encoding.</summary>
        public Template GetTemplate(string name)
        {
            return this.GetTemplate(name, null);
        }

        /// <summary>
        /// The template, asked of the loaders in their configured order. Throws ResourceNotFoundException when no
        /// loader has it, ParseErrorException when it is not valid VTL.
        /// </summary>
        public Template GetTemplate(string name, string encoding)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ResourceNotFoundException("No template name given");
            }
            lock (this.sync)
            {
                this.EnsureInitialized();
                string encodingName = encoding ?? this.inputEncoding;
                Template cached;
                if (this.templates.TryGetValue(name, out cached) && string.Equals(cached.Encoding, encodingName, StringComparison.OrdinalIgnoreCase))
                {
                    LoaderEntry entry = this.loaders.Find(e => e.Loader == cached.ResourceLoader);
                    if (entry != null && (entry.Cache || !entry.Loader.IsSourceModified(cached)))
                    {
                        return cached;
                    }
                }
                Template template = this.Load(name, encodingName);
                this.templates[name] = template;
                return template;
            }
        }

        private Template Load(string name, string encodingName)
        {
            LoaderEntry entry;
            string text = this.ReadResource(name, encodingName, out entry);
            Template template = new Template(this, name, encodingName, TemplateParser.Parse(text, name, this.libraryMacros.ContainsKey));
            template.ResourceLoader = entry.Loader;
            template.LastModified = entry.Loader.GetLastModified(template);
            return template;
        }

        /// <summary>The text of a resource, unparsed (#include).</summary>
        internal string GetResourceText(string name, string encoding)
        {
            lock (this.sync)
            {
                this.EnsureInitialized();
                LoaderEntry entry;
                return this.ReadResource(name, encoding ?? this.inputEncoding, out entry);
            }
        }

        private string ReadResource(string name, string encodingName, out LoaderEntry found)
        {
            Encoding encoding = Encoding.GetEncoding(encodingName);
            foreach (LoaderEntry entry in this.loaders)
            {
                Stream stream;
                try
                {
                    stream = entry.Loader.GetResourceStream(name);
                }
                catch (ResourceNotFoundException)
                {
                    continue;
                }
                if (stream == null)
                {
                    continue;
                }
                using (StreamReader reader = new StreamReader(stream, encoding, true))
                {
                    found = entry;
                    return reader.ReadToEnd();
                }
            }
            throw new ResourceNotFoundException("Unable to find resource '" + name + "'");
        }

        internal Macro FindLibraryMacro(string name)
        {
            Macro macro;
            return this.libraryMacros.TryGetValue(name, out macro) ? macro : null;
        }

        #endregion

        private sealed class LoaderEntry
        {
            public LoaderEntry(ResourceLoader loader, bool cache)
            {
                this.Loader = loader;
                this.Cache = cache;
            }

            public ResourceLoader Loader { get; private set; }

            public bool Cache { get; private set; }
        }
    }
}
