using System;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 元数据对象路径（<see cref="IOwnerAware.ObjectPath"/>的格式）：成员之间以"/"分隔，列表位置为[n]，键值项为["key"]
    /// </summary>
    public static class MetadataPath
    {
        /// <summary>
        /// A segment is a member name followed by any number of [n] or ["key"] accessors, e.g.
        /// Items[2]["code"]; the member part may be empty.
        /// </summary>
        private static readonly Regex segmentPattern = new Regex(@"^(?<member>[^\[\]]*)(\[(?:""(?<key>[^""]*)""|(?<index>\d+))\])*$");

        /// <summary>
        /// 在对象路径后追加成员名
        /// </summary>
        public static string Combine(string objectPath, string member)
        {
            // A null or empty path yields a rooted path such as "/Name".
            if (string.IsNullOrEmpty(objectPath))
            {
                return "/" + member;
            }
            // A trailing "/" is not doubled.
            return objectPath.EndsWith("/") ? objectPath + member : objectPath + "/" + member;
        }

        /// <summary>
        /// 从根对象出发按路径取值，路径中的成员名不区分大小写（属性或字段），路径无效时返回null
        /// </summary>
        public static object GetValue(object root, string path)
        {
            object current = root;
            // Empty segments are skipped, so a null or empty path returns the root itself.
            foreach (string segment in (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Match match = segmentPattern.Match(segment);
                if (!match.Success || current == null)
                {
                    return null;
                }
                string member = match.Groups["member"].Value;
                if (member.Length > 0)
                {
                    current = GetMemberValue(current, member);
                }
                foreach (Capture item in match.Groups[1].Captures)
                {
                    // Each capture still holds its brackets; stripping one character from each end
                    // leaves either "key" (quotes kept) or the digits.
                    string text = item.Value.Substring(1, item.Value.Length - 2);
                    if (text.StartsWith("\""))
                    {
                        current = GetItem(current, text.Substring(1, text.Length - 2));
                    }
                    else
                    {
                        IList list = current as IList;
                        // A digit run beyond the int range makes int.Parse throw instead of
                        // returning null.
                        int i = int.Parse(text);
                        current = list != null && i < list.Count ? list[i] : null;
                    }
                }
            }
            return current;
        }

        /// <summary>
        /// Walks up the base types with DeclaredOnly because private members of a base class are
        /// not returned when looking on the derived type.
        /// </summary>
        private static object GetMemberValue(object target, string member)
        {
            if (target == null)
            {
                return null;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // Indexers are skipped, and at each level a property wins over a field of the same
                // name.
                PropertyInfo property = type.GetProperty(member, flags | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property.GetValue(target, null);
                }
                FieldInfo field = type.GetField(member, flags | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field.GetValue(target);
                }
            }
            return null;
        }

        /// <summary>
        /// Keyed lookup tries IMetadataList first, then IDictionary, then IExtendDataList.
        /// </summary>
        private static object GetItem(object target, string key)
        {
            IMetadataList metadataList = target as IMetadataList;
            if (metadataList != null)
            {
                return metadataList[key];
            }
            IDictionary dictionary = target as IDictionary;
            if (dictionary != null)
            {
                return dictionary.Contains(key) ? dictionary[key] : null;
            }
            IExtendDataList extData = target as IExtendDataList;
            if (extData != null)
            {
                return extData.GetValue(key);
            }
            return null;
        }
    }
}
