/*
 * Parses metadata file or resource names. The text after the last dot is a type alias, looked up
 * case-insensitively in a table built once from RootMetadataObjectAttribute on this assembly's
 * types. The text between ".metadata." and that last dot is the full name. GetRootObjectType and
 * GetRootObjectFullName don't validate the name, so IsMetadataFile should accept it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
    /// <summary>
    /// 元数据文件名（资源名）与根元数据类型的对应。
    /// 文件名的格式为"&lt;任意前缀&gt;.metadata.&lt;完整名&gt;.&lt;别名&gt;"，别名为根元数据类上<see cref="RootMetadataObjectAttribute"/>的别名
    /// </summary>
    public static class RootObjectTypeHelper
    {
        private const string MetadataSegment = ".metadata.";

        /// <summary>
        /// ToDictionary throws if two aliases are equal ignoring case, which makes the type
        /// initializer fail.
        /// </summary>
        private static readonly IDictionary<string, RootObjectType> aliasTypes = typeof(RootObjectTypeHelper).Assembly.GetTypes()
            .SelectMany(t => t.GetCustomAttributes(typeof(RootMetadataObjectAttribute), false).Cast<RootMetadataObjectAttribute>())
            .ToDictionary(a => a.Alias, a => a.RootObjectType, StringComparer.OrdinalIgnoreCase);

        public static bool IsMetadataFile(string fileName)
        {
            int start = MetadataStart(fileName);
            int dot = fileName.LastIndexOf('.');
            // dot > start also demands a non-empty full name: in "x.metadata.form" the last dot
            // lies inside the segment itself, so the name is rejected.
            return start >= 0 && dot > start && aliasTypes.ContainsKey(fileName.Substring(dot + 1));
        }

        public static RootObjectType GetRootObjectType(string fileName)
        {
            // Throws KeyNotFoundException when the text after the last dot is not a registered
            // alias.
            return aliasTypes[fileName.Substring(fileName.LastIndexOf('.') + 1)];
        }

        public static string GetRootObjectFullName(string fileName)
        {
            int start = MetadataStart(fileName);
            // The full name may itself contain dots, and only the last segment is dropped:
            // "a.metadata.Sales.Order.form" yields "Sales.Order". With no segment, start is -1 and
            // Substring throws.
            return fileName.Substring(start, fileName.LastIndexOf('.') - start);
        }

        /// <summary>
        /// 完整名在文件名中的起始位置，不是元数据文件名时为-1
        /// </summary>
        private static int MetadataStart(string fileName)
        {
            // The exact-case match is tried first, so it wins over an earlier occurrence that
            // differs only in case.
            int index = fileName.IndexOf(MetadataSegment, StringComparison.Ordinal);
            if (index < 0)
            {
                index = fileName.IndexOf(MetadataSegment, StringComparison.OrdinalIgnoreCase);
            }
            return index < 0 ? -1 : index + MetadataSegment.Length;
        }
    }
}
