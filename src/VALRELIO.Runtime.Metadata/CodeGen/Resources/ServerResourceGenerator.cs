/*
 * Writes the server-side text resources of a resource metadata object to .resx files, one file per
 * culture, under a "Resources" subfolder of the given directory. Only items flagged UsedInServer
 * and culture values that are non-empty are written. GetGeneratedFiles predicts the file paths
 * without writing anything, using the same naming rule as Generate. Generate collects the values
 * into the shared map field, keyed by file name and then by item name, and Writer turns each entry
 * of that map into a file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;
using VALRELIO.Runtime.Metadata.CodeGen.Generator;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Resource;

namespace VALRELIO.Runtime.Metadata.CodeGen.Resources
{
    internal class ServerResourceGenerator : AbstractGenerator, IServerResourceGenerator
    {
        private const string EXTENDNAME = ".resource";

        /// <summary>
        /// Maps a file name without extension, FullName + "." + culture name, to the item name /
        /// text pairs for that file; it is instance state, cleared at the start of each
        /// single-resource Generate call.
        /// </summary>
        private IDictionary<string, IDictionary<string, string>> map;

        public ServerResourceGenerator()
        {
            map = new Dictionary<string, IDictionary<string, string>>();
        }

        /// <summary>
        /// Returns null when the resource is null or has no items. Otherwise it returns the
        /// distinct paths that Generate would write, which may be an empty array if nothing
        /// qualifies.
        /// </summary>
        public string[] GetGeneratedFiles(IResourceInfo resource, string dir)
        {
            if (resource == null || resource.Items.Count == 0)
            {
                return null;
            }

            List<string> re = new List<string>();

            String resFloader = System.IO.Path.Combine(dir, "Resources");

            foreach (var item in resource.Items)
            {
                if (!item.UsedInServer)
                {
                    continue;
                }

                MultilingualField field = item.Value;
                CultureInfo[] cis = field.Keys;
                foreach (CultureInfo ci in cis)
                {
                    string str = field.GetValue(ci);
                    if (string.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    // Example: FullName "App.Texts" and culture "en-US" give "App.Texts.en-US"
                    // followed by the RESX_FILE_EXTENSION constant, which is inherited from the
                    // base class.
                    String filename = ((IRootMetadataObject)resource).FullName + "." + ci.Name + RESX_FILE_EXTENSION;

                    String fullpath = Path.Combine(resFloader, filename);
                    // Many items share a culture, so the same path comes up again and again; each
                    // path is added only once.
                    if (!re.Contains(fullpath)) re.Add(fullpath);
                }
            }
            return re.ToArray();
        }

        public string[] Generate(IResourceInfo resource, string path)
        {

            if (resource == null)
            {
                throw new ArgumentNullException("resource", "resource metadataObject is null");
            }
            map.Clear();

            MetadataList<IResourceItemInfo> list = resource.Items;
            foreach (IResourceItemInfo item in list)
            {
                if (!item.UsedInServer)
                {
                    continue;
                }

                MultilingualField field = item.Value;
                string fileName = string.Empty;
                CultureInfo[] cis = field.Keys;
                foreach (CultureInfo ci in cis)
                {
                    string str = field.GetValue(ci);
                    if (string.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    fileName = ((IRootMetadataObject)resource).FullName + "." + ci.Name;
                    if (!map.ContainsKey(fileName))
                    {
                        map.Add(fileName, new Dictionary<string, string>());
                    }

                    // Dictionary.Add throws ArgumentException if two items with the same Name have
                    // a value for the same culture.
                    map[fileName].Add(item.Name, field.GetValue(ci));
                }
            }

            // The output folder is created when it is missing, so Writer can open files in it.
            string dir = Path.Combine(path, "Resources");

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return Writer(map, dir);
        }

        /// <summary>
        /// Each resource is written in turn, and the path arrays that come back are discarded;
        /// resources with the same FullName overwrite each other's files.
        /// </summary>
        public void Generate(IEnumerable<IResourceInfo> resources, string path)
        {
            foreach (IResourceInfo resource in resources)
            {
                Generate(resource, path);
            }
        }

        /// <summary>
        /// Writes one .resx file for each map key, overwriting any file already there, and returns
        /// the full paths in map key order.
        /// </summary>
        private string[] Writer(IDictionary<string, IDictionary<string, string>> map, string filePath)
        {
            List<string> fileList = new List<string>();
            foreach (string fileName in map.Keys)
            {
                string path = Path.Combine(filePath, fileName + RESX_FILE_EXTENSION);
                IDictionary<string, String> resources = map[fileName];
                using (IResourceWriter rw = new ResXResourceWriter(path))
                {
                    foreach (string key in resources.Keys)
                    {
                        rw.AddResource(key, resources[key]);
                    }
                    rw.Close();
                }

                fileList.Add(path);
            }

            return fileList.ToArray();
        }
    }
}
