/*
 * Re-indents page markup: HtmlAgilityPack parses the text, and each top-level node is written
 * recursively with four spaces per nesting level and CRLF after every line. Comments are kept
 * whole, text becomes trimmed non-blank lines, and elements are rebuilt from their original tag
 * and attribute names. An element with only single-line text stays on one line, while script,
 * style, textarea and pre content is copied without re-indenting. Node types other than element,
 * text and comment produce no output.
 */
using System;
using System.Linq;
using System.Text;
using HtmlAgilityPack;

namespace Sgml
{
    /// <summary>
    /// 格式化生成的页面标记：按元素的嵌套层次缩进，保留元素名和属性名的大小写、前缀(valrelio:)、
    /// 属性值和服务器代码块(&lt;% %&gt;)原样不变，脚本和样式的内容原样输出
    /// </summary>
    public static class FormatHTML
    {
        private const string INDENT = "    ";

        /// <summary>
        /// 格式化页面标记
        /// </summary>
        /// <param name="html">页面标记</param>
        /// <returns>缩进后的页面标记</returns>
        public static string Format(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            // A null input is parsed as empty markup and gives an empty result.
            doc.LoadHtml(html ?? string.Empty);
            StringBuilder sb = new StringBuilder();
            foreach (HtmlNode node in doc.DocumentNode.ChildNodes)
            {
                WriteNode(node, 0, sb);
            }
            return sb.ToString();
        }

        #region 输出节点

        private static void WriteNode(HtmlNode node, int level, StringBuilder sb)
        {
            // For example, level 2 gives eight spaces.
            string indent = string.Concat(Enumerable.Repeat(INDENT, level));
            switch (node.NodeType)
            {
                case HtmlNodeType.Comment:
                    sb.Append(indent).Append(node.OuterHtml).Append("\r\n");
                    break;
                case HtmlNodeType.Text:
                    // Blank lines are dropped, including whitespace-only text between tags; each
                    // remaining line is trimmed and gets the current indent.
                    foreach (string line in node.InnerHtml.Split('\n'))
                    {
                        if (line.Trim().Length > 0)
                        {
                            sb.Append(indent).Append(line.Trim()).Append("\r\n");
                        }
                    }
                    break;
                case HtmlNodeType.Element:
                    WriteElement(node, level, indent, sb);
                    break;
            }
        }

        private static void WriteElement(HtmlNode node, int level, string indent, StringBuilder sb)
        {
            sb.Append(indent).Append('<').Append(node.OriginalName);
            foreach (HtmlAttribute attribute in node.Attributes)
            {
                sb.Append(' ').Append(attribute.OriginalName);
                // A valueless attribute such as disabled is written as the bare name;
                // single-quoted values keep single quotes, and all other values are written in
                // double quotes.
                if (attribute.QuoteType != AttributeValueQuote.WithoutValue)
                {
                    string quote = attribute.QuoteType == AttributeValueQuote.SingleQuote ? "'" : "\"";
                    sb.Append('=').Append(quote).Append(attribute.Value).Append(quote);
                }
            }
            // An element that is its own end node is written self-closed and gets no separate
            // closing tag.
            if (node.EndNode == node)
            {
                sb.Append(" />\r\n");
                return;
            }
            sb.Append('>');

            string endTag = "</" + node.OriginalName + ">";
            // All is true when there are no children, so an empty element with a closing tag comes
            // out as <div></div> on one line.
            bool textOnly = node.ChildNodes.All(c => c.NodeType == HtmlNodeType.Text);
            if (textOnly && !node.InnerHtml.Contains("\n"))
            {
                //只有单行文本时写在同一行
                sb.Append(IsRawText(node) ? node.InnerHtml : node.InnerHtml.Trim()).Append(endTag).Append("\r\n");
                return;
            }
            sb.Append("\r\n");
            // Raw content keeps its own line breaks and indentation; only leading and trailing
            // CR/LF are removed, so it is not shifted to the element's level.
            if (IsRawText(node))
            {
                //脚本和样式的内容原样输出
                sb.Append(node.InnerHtml.Trim('\r', '\n')).Append("\r\n");
            }
            else
            {
                foreach (HtmlNode child in node.ChildNodes)
                {
                    WriteNode(child, level + 1, sb);
                }
            }
            // The closing tag uses the same indent as the opening tag.
            sb.Append(indent).Append(endTag).Append("\r\n");
        }

        private static bool IsRawText(HtmlNode node)
        {
            // Name is the parser's lower-cased name, so upper-case tags such as SCRIPT or PRE
            // match too.
            return node.Name == "script" || node.Name == "style" || node.Name == "textarea" || node.Name == "pre";
        }

        #endregion
    }
}
