using System.Security;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 页面模型相关的静态方法集合
    /// </summary>
    public static class PageModelUtils
    {
        /// <summary>
        /// 对字符串进行编码，用于生成页面标记中的属性值：只转义标记中的特殊字符，其它字符原样保留
        /// </summary>
        /// <param name="value">原始字符串</param>
        /// <returns>编码后的字符串</returns>
        public static string HtmlEncode(string value)
        {
            return SecurityElement.Escape(value);
        }
    }
}
