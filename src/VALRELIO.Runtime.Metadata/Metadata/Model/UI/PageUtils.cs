/*
 * Static helpers for page metadata. They strip resource prefixes from names and create a child
 * page that records the parent's full name. The child page object comes from a serializer round
 * trip bound to the parent's engine. The helpers also build a page's URL from its names and
 * capitalise the first letter of a string.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine;
using System.IO;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Common;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// Page相关的静态方法集合
    /// </summary>
    public static class PageUtils
    {
        /// <summary>
        /// 系统资源前缀
        /// </summary>
        public const string SysPrefix = "SYS:";

        /// <summary>
        /// 用户资源前缀
        /// </summary>
        public const string UserPrefix = "USER:";

        /// <summary>
        /// 资源文件夹 动作
        /// </summary>
        public const string ResDirActions = "Actions";
        /// <summary>
        /// 资源文件夹 规则
        /// </summary>
        public const string ResDirRules = "Rules";
        /// <summary>
        /// 资源文件夹 函数
        /// </summary>
        public const string ResDirFunctions = "Functions";

        /// <summary>
        /// 默认的页面状态
        /// </summary>
        public const string DefaultStateName = "STATE_READONLY";

        /// <summary>
        /// 移除前缀
        /// </summary>
        public static string ReplaceResPrefix(string source)
        {
            // Null or empty input yields an empty string rather than null.
            if (string.IsNullOrEmpty(source))
            {
                return "";
            }
            // Removes every occurrence of each prefix, not only a leading one, using a
            // case-sensitive ordinal match. For example, "SYS:Rules" gives "Rules" and
            // "USER:Functions" gives "Functions".
            return source.Replace(SysPrefix, "").Replace(UserPrefix, "");
        }
        /// <summary>
        /// 创建子页面
        /// </summary>
        /// <param name="page">父页面</param>
        /// <param name="fullName">子页面全名</param>
        /// <returns></returns>
        public static PageInfo CreateChildPage(this PageInfo page, string fullName)
        {
            PageInfo newpage = new PageInfo();
            newpage.FullName = fullName;
            newpage.ParentPageName = page.FullName;

            // The new page is serialized and read back, so the returned object is the one the
            // deserializer produces from the full name, the Page root type and the parent's
            // engine. The locally built instance is discarded.
            using (MemoryStream ms = new MemoryStream())
                {
                    MetadataSerializer.Instance.SerializeObject(newpage, ms);
                    ms.Position = 0;

                    MetadataPair pair = MetadataSerializer.Instance.Deserialize(ms, fullName, RootObjectType.Page, page.Engine);
                    pair.SetEngine(page.Engine);
                    // The as cast yields null instead of throwing if the deserialized object is
                    // not a PageInfo.
                    newpage = pair.MetadataObject as PageInfo;
                }
            return newpage;
        }
        /// <summary>
        /// 返回自己的访问URL
        /// </summary>
        public static string GetUrl(this IPageInfo page)
        {
            // Every dot in FullName becomes a slash. For FullName "Sales.Order" and Name "Edit",
            // this gives "Sales/Order/Edit.aspx".
            return page.FullName.Replace('.', '/') + "/" + page.Name + ".aspx";
        }
        /// <summary>
        /// 转化为首字母大写
        /// </summary>
        public static string ToUpperFirst(this string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }
            // Only the first character is upper-cased, using the current culture, and the rest is
            // left as is; "pageInfo" becomes "PageInfo".
            string first = source.Substring(0, 1);
            string other = source.Substring(1);
            return first.ToUpper() + other;
        }

    }
}
