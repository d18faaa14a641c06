using VALRELIO.Runtime.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Commons.Collections;
using NVelocity.Exception;
using NVelocity.Runtime.Resource;
using NVelocity.Runtime.Resource.Loader;
using NVelocity.Util;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
    /// <summary>
    /// 通过程序集内嵌的资源文件，解析模板
    /// </summary>
    public class AssemblyResourceLoader : ResourceLoader
    {
        /// <summary>
        /// This is shared by every instance, and it only writes trace lines about initialization
        /// and loading.
        /// </summary>
        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<AssemblyResourceLoader>();

        /// <summary>
        /// 程序集路径字典
        /// key: embeded file path
        /// value: assembely path
        /// </summary>
        private Dictionary<string, string> entryDirectory = new Dictionary<string, string>();

        /// <summary>
        /// Maps a full assembly file path to the Assembly loaded from it, and serves as the load
        /// cache in LoadAssembly.
        /// </summary>
        private Dictionary<string, Assembly> asmfiles = new Dictionary<string, Assembly>();

        public override Stream GetResourceStream(string source)
        {
            Stream streeam = null;
            
            if (string.IsNullOrEmpty(source))
            {
                throw new ResourceNotFoundException("Need to have a resource!");
            }

            // Per the message below, NormalizePath yields an empty result for paths whose ".."
            // would climb out of the template root, and that case is rejected.
            String normalizedPath = StringUtils.NormalizePath(source);
            if (string.IsNullOrEmpty(normalizedPath))
            {
                String msg = "Assembly resource error : argument " + normalizedPath
                    + " contains .. and may be trying to" + " access content outside of template root.  Rejected.";

                throw new ResourceNotFoundException(msg);
            }
            // Manifest resource names do not begin with a directory separator, so a leading one is
            // trimmed before the lookup. The key must match the embedded resource name exactly.
            normalizedPath = normalizedPath.TrimStart(Path.DirectorySeparatorChar);
            if (entryDirectory.ContainsKey(normalizedPath))
            {
                string asmfilename = null;
                if (entryDirectory.TryGetValue(normalizedPath, out asmfilename))
                {
                    if (asmfiles.ContainsKey(asmfilename))
                    {
                        Assembly asm = asmfiles[asmfilename];
                        streeam = asm.GetManifestResourceStream(normalizedPath);
                        return streeam;
                    }
                }
            }

            // Null comes back when the name is not registered or its assembly is not cached.
            return null;
        }

        /// <summary>
        /// Initialize the AssemblyLoader.
        /// </summary>
        /// <param name="configuration"></param>
        public override void Init(ExtendedProperties configuration)
        {
            logger.WriteTraceLog(LogLevel.Fine, "AssemblyResourceLoader : initialization starting.");
            // Every "path" value is loaded in order. A missing setting skips loading, and the
            // loader then serves nothing.
            System.Collections.ArrayList paths = configuration.GetVector("path");

            if (paths != null)
            {
                foreach (string path in paths)
                {
                    logger.WriteTraceLog(LogLevel.Fine, "AssemblyResourceLoader : adding path '" + path + "'");

                    LoadAssembly(path);
                }
            }

            logger.WriteTraceLog(LogLevel.Fine, "AssemblyResourceLoader : initialization complete.");

        }

        private void LoadAssembly(string path)
        {
            logger.WriteTraceLog(LogLevel.Debug, "AssemblyResourceLoader : trying to load \"" + path + "\"");
            String sPath;

            if (path == null)
            {
                string msg1 = "AssemblyResourceLoader : can not load Assembly - Assembly path is null";
                throw new ApplicationException(msg1);
            }

            /*
            *  get rid of the prefix.
            */

            if (!path.StartsWith("asm:"))
            {
                String msg2 = "AssemblyResourceLoader : Assembly path must start with asm: -> see java.net.JarURLConnection for information";
                throw new ApplicationException(msg2);
            }

            // The four-character "asm:" prefix is removed. Example: "asm:Tpl.dll" becomes
            // "Tpl.dll", which is joined to the folder of the executing assembly and made
            // absolute.
            sPath = path.Substring(4);
            if (!Path.IsPathRooted(sPath))
            {
                string asmbinpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                sPath = Path.Combine(asmbinpath, sPath);
            }
            sPath = Path.GetFullPath(sPath);

            /*
             *  Some simple caching...no reload yet.
             */
            if (!asmfiles.ContainsKey(sPath))
            {
                // A full path that is already cached is not loaded again.
                Assembly asm = Assembly.LoadFile(sPath);

                // An Assembly object already stored under another path key is skipped, so its
                // resources are not registered twice.
                if (!asmfiles.ContainsValue(asm))
                {
                    AddResourceInfos(asm.GetManifestResourceNames(), sPath);
                    asmfiles.Add(sPath, asm);
                }
            }
        }

        private void AddResourceInfos(string[] resuourceNames, string path)
        {
            foreach (string str in resuourceNames)
            {
                // Dictionary.Add throws ArgumentException if an earlier assembly already
                // registered the same resource name, and this stops the rest of Init.
                entryDirectory.Add(str, path);
            }
        }

        public override bool IsSourceModified(Resource resource)
        {
            // Every resource is reported as modified, and GetLastModified below always returns 0.
            return true;
        }

        public override long GetLastModified(Resource resource)
        {
            return 0;
        }
    }

}
