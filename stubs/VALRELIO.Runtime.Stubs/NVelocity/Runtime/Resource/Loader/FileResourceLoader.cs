// Stand-in for the third-party NVelocity template engine, which no registry serves.
using System;
using System.Collections.Generic;
using System.IO;
using Commons.Collections;
using NVelocity.Exception;
using NVelocity.Util;

namespace NVelocity.Runtime.Resource.Loader
{
    /// <summary>
    /// Reads templates from the folders of its "path" property (file.resource.loader.path, several values allowed),
    /// tried in order. Template names are relative to those folders; '/' and '\' both separate folders.
    /// </summary>
    public class FileResourceLoader : ResourceLoader
    {
        private readonly List<string> paths = new List<string>();

        /// <summary>key: template name; value: the file it was last read from</summary>
        private readonly Dictionary<string, string> files = new Dictionary<string, string>();

        public override void Init(ExtendedProperties configuration)
        {
            this.paths.Clear();
            this.files.Clear();
            foreach (object path in configuration.GetVector("path"))
            {
                string text = Convert.ToString(path);
                if (!string.IsNullOrEmpty(text))
                {
                    this.paths.Add(ToLocal(text));
                }
            }
        }

        public override Stream GetResourceStream(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ResourceNotFoundException("FileResourceLoader : no template name given");
            }
            string normalized = StringUtils.NormalizePath(source);
            if (normalized == null)
            {
                throw new ResourceNotFoundException("FileResourceLoader : template name '" + source
                    + "' contains .. and may be trying to access content outside of the template folders. Rejected.");
            }
            string relative = normalized.TrimStart(Path.DirectorySeparatorChar);
            foreach (string path in this.paths)
            {
                string file = Path.Combine(path, relative);
                if (File.Exists(file))
                {
                    lock (this.files)
                    {
                        this.files[source] = file;
                    }
                    return new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
            }
            throw new ResourceNotFoundException("FileResourceLoader : cannot find " + source
                + " in [" + string.Join(", ", this.paths) + "]");
        }

        public override bool IsSourceModified(global::NVelocity.Runtime.Resource.Resource resource)
        {
            return this.GetLastModified(resource) != resource.LastModified;
        }

        public override long GetLastModified(global::NVelocity.Runtime.Resource.Resource resource)
        {
            string file;
            lock (this.files)
            {
                if (resource == null || resource.Name == null || !this.files.TryGetValue(resource.Name, out file))
                {
                    return 0;
                }
            }
            return File.Exists(file) ? File.GetLastWriteTimeUtc(file).Ticks : 0;
        }

        private static string ToLocal(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
