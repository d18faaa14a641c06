/*
 * Turns the client-side items of resource metadata into one JavaScript file per culture. Generate
 * groups each item's non-empty localized values into map, keyed by "<resource name>.<culture
 * name>.js". Writer emits each group as an Ext.ns call followed by an object literal of escaped
 * strings. jsHead and map are instance fields reset by every Generate call and read by Writer, so
 * an instance handles one resource at a time. GetGeneratedFiles computes the same paths without
 * writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.CodeGen.Generator;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Resource;
using System.IO;
using System.Globalization;

namespace VALRELIO.Runtime.Metadata.CodeGen.Resources
{
    internal class ClientResourceGenerator : AbstractGenerator, IClientResourceGenerator
    {
        private const string jsBbottom = "\r\n};";
        private const string EXTENDNAME = ".resource";
        public void Generate(IEnumerable<IResourceInfo> resources, string path)
        {
            foreach (var resource in resources)
            {
                // The file list returned for each resource is discarded.
                Generate(resource, path);
            }
        }
        string jsHead = "";
        private IDictionary<string, IDictionary<string, string>> map;

        public string[] Generate(IResourceInfo resource, string path)
        {
            if (resource == null)
            {
                throw new ArgumentNullException("resource", "resource metadataObject is null");
            }

            // Namespace
            jsHead = "Ext.ns(\"" + resource.Namespace + "\");\r\n"
                + resource.FullName + " = {\r\n";

            map = new Dictionary<string, IDictionary<string, string>>();

            string outputPath = GetGeneratedFolder(resource, path);

            foreach (IResourceItemInfo item in resource.Items)
            {
                if (item.UsedInClient)
                {
                    MultilingualField mf = item.Value;
                    string usingName = string.Empty;
                    CultureInfo[] cultures = mf.Keys;
                    foreach (var culture in cultures)
                    {
                        string value = mf.GetValue(culture);
                        if (!string.IsNullOrEmpty(value))
                        {
                            // Culture "fr-FR" of resource "Common" goes to Common.fr-FR.js. Empty
                            // values create no entry, so a file exists only for cultures with at
                            // least one value.
                            usingName = resource.Name + "." + culture.Name + ".js";
                            // The Add below throws if two client items share a name within the
                            // same culture file.
                            if (!map.ContainsKey(usingName))
                            {
                                map.Add(usingName, new Dictionary<string, string>());
                            }
                            //添加执行.js文件中一个多语言组对应的KEY及VALUE
                            map[usingName].Add(item.Name, mf.GetValue(culture));
                        }
                    }
                }
            }
            return Writer(map, outputPath);
        }

        private string[] Writer(IDictionary<string, IDictionary<string, string>> map, string filePath)
        {
            List<string> listFiles = new List<string>();

            foreach (string name in map.Keys)
            {
                string fullName = Path.Combine(filePath, name);
                string strValue = "";
                var resIdVals = map[name];

                foreach (var resKey in resIdVals.Keys)
                {
                    // The key is written unquoted and the value escaped. Entries are joined by a
                    // comma and CRLF, so none trails the last one before the closing brace.
                    string newValue = resKey + ":\"" + EscapeJsString(resIdVals[resKey]) + "\"";
                    if (strValue == "")
                    {
                        strValue = newValue;
                    }
                    else
                    {
                        strValue = strValue + ",\r\n" + newValue;
                    }
                }

                strValue = this.jsHead + strValue + jsBbottom;

                File.WriteAllText(fullName, strValue, Encoding.UTF8);
                listFiles.Add(fullName);
            }

            return listFiles.ToArray();
        }

        private static string EscapeJsString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    // U+2028 and U+2029 are escaped because older JavaScript engines treat them as
                    // line terminators inside string literals. Callers pass only non-empty values.
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        public string[] GetGeneratedFiles(IResourceInfo resource, string dir)
        {
            // Returns null, not an empty array, for a missing resource or one with no items.
            if (resource == null || resource.Items.Count == 0)
            {
                return null;
            }
            List<string> listFiles = new List<string>();
            // GetGeneratedFolder also creates the folder, even though nothing is written here.
            string outputPath = GetGeneratedFolder(resource, dir);

            foreach (IResourceItemInfo item in resource.Items)
            {
                if (item.UsedInClient)
                {
                    var mf = item.Value;
                    CultureInfo[] cultures = mf.Keys;
                    foreach (var culture in cultures)
                    {

                        string value = mf.GetValue(culture);
                        if (!string.IsNullOrEmpty(value))
                        {
                            var usingName = resource.Name + "." + culture.Name + ".js";
                            listFiles.Add(Path.Combine(outputPath, usingName));
                        }
                    }
                }
            }
            // Several items share a culture file, so the same path is added once per item, and
            // Distinct collapses the duplicates.
            return listFiles.Distinct().ToArray();
        }

        private string GetGeneratedFolder(IResourceInfo resource, string dir)
        {
            if (resource == null || string.IsNullOrWhiteSpace(resource.Name)
                || string.IsNullOrWhiteSpace(resource.Namespace)
                || string.IsNullOrWhiteSpace(dir))
            {
                return null;
            }

            // Namespace dots become directory separators. Dir "out", namespace "App.Res" and name
            // "Common" give "App/Res/Common", which has no dot, so GetOutputDir keeps it whole and
            // creates out/App/Res/Common.
            string path = Path.Combine(resource.Namespace.Replace('.', Path.DirectorySeparatorChar), resource.Name);
            return GetOutputDir(dir, path);
        }
    }
}
