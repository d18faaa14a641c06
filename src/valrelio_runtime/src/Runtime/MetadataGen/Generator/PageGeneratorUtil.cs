/*
 * Merges a freshly generated JavaScript file with a hand-edited earlier one. GetJsList splits a
 * script into JSContent records, one per function block framed by PageGeneratorHelper's comment
 * marker plus start and end tags. MergeJs keeps the new script's Top and Bottom sections and lets
 * each old function replace the same-named new one, or appends it.
 * PageGeneratorHelper.GetJsContent then renders the merged list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    public class PageGeneratorUtil
    {
        /// <summary>
        /// 获取这个js中的所有方法
        /// </summary>
        /// <param name="oldJs"></param>
        /// <returns></returns>
        public static List<JSContent> GetJsList(string oldJs)
        {
            List<JSContent> items = new List<JSContent>();
            if (string.IsNullOrEmpty(oldJs))
                return items;

            // The pattern matches the comment marker plus start tag, then lazily any text up to
            // the whole word right before ": function", which becomes FunName. Content runs from
            // that colon to the next comment marker plus end tag. Singleline lets a block span
            // lines, and the lazy quantifiers keep each match to one block.
            string patten = @"{0}\{1}\s*.*?\b(?<FunName>[\w]+)\b(?<Content>\s*:\s*\bfunction\b.*?){2}\{3}";
            patten = string.Format(patten, PageGeneratorHelper.Comment, PageGeneratorHelper.StartTag, PageGeneratorHelper.Comment, PageGeneratorHelper.EndTag);
            Regex regex = new Regex(patten
                , RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline);

            MatchCollection matches = regex.Matches(oldJs);
            for (int i = 0; i < matches.Count; i++)
            {
                Match m = matches[i];
                JSContent item = new JSContent();
                item.Start = PageGeneratorHelper.Comment + PageGeneratorHelper.StartTag;
                item.FunName = m.Groups["FunName"].Value;
                // The empty TrimEnd argument strips trailing white space, then trailing commas are
                // removed. Start and End are rebuilt from the helper constants rather than copied
                // from the match.
                item.Body = m.Groups["Content"].Value.TrimEnd(new char[] { }).TrimEnd(new char[] { ',' });
                item.End = PageGeneratorHelper.Comment + PageGeneratorHelper.EndTag;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// 开发人员可修改的js与代码生成器生成的js文件合并
        /// 只要模板中写得是对的，上下文就不会出现重复定义方法的事情
        /// </summary>
        /// <param name="newJsContent">实时生成的Js</param>
        /// <param name="OldJsContent">上一次手工编写过的Js</param>
        /// <returns>返回合并后的Js字符串</returns>
        public static string MergeJs(string newJsContent, string OldJsContent)
        {
            // An empty new script yields an empty result even when old content exists. With no old
            // content, the new script is returned unchanged.
            if (string.IsNullOrEmpty(newJsContent))
                return string.Empty;
            if (string.IsNullOrEmpty(OldJsContent))
                return newJsContent;

            StringBuilder JsSb = new StringBuilder();
            //1.生成顶部js
            string pattern = @"(?<Content>//<Top>(.|\n)*//</Top>)";
            Regex regex = new Regex(pattern
                , RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline);

            MatchCollection matches = regex.Matches(newJsContent);
            string jsTop = matches[0].Groups["Content"].Value;

            //2.生成底部内容 
            pattern = @"(?<Content>//<Bottom>(.|\n)*//</Bottom>)";
            regex = new Regex(pattern
                , RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline);

            matches = regex.Matches(newJsContent);
            string jsBottom = matches[0].Groups["Content"].Value;

            JsSb.Append(jsTop);

            //3.生成中间函数
            List<JSContent> oldJsList = PageGeneratorUtil.GetJsList(OldJsContent);
            List<JSContent> newJsList = PageGeneratorUtil.GetJsList(newJsContent);
            // Old functions win. New [a, b] and old [b', c] merge to [a, b', c]: b' takes b's
            // position and c is appended.
            for (int i = 0; i < oldJsList.Count; i++)
            {
                MergeToNewJs(oldJsList[i], newJsList);
            }

            string funcjsContent = PageGeneratorHelper.GetJsContent(newJsList);

            JsSb.Append("\r\n\r\n");
            JsSb.Append(funcjsContent);


            //4.生成底部内容 
            JsSb.Append("\t" + jsBottom);


            return JsSb.ToString();
        }

        #region Private Method

        /// <summary>
        /// MergeToNewJs
        /// </summary>
        /// <param name="oldItem"></param>
        /// <param name="newJs"></param>
        private static void MergeToNewJs(JSContent oldItem, List<JSContent> newJs)
        {
            // Only the first function with a matching name is replaced. Names are compared
            // case-sensitively, although the extraction regex ignores case.
            var existItem = newJs.Any(x => { return x.FunName == oldItem.FunName; });
            if (!existItem)
            {
                newJs.Add(oldItem);
                return;
            }
            for (int i = 0; i < newJs.Count; i++)
            {
                if (newJs[i].FunName == oldItem.FunName)
                {
                    newJs[i] = oldItem;
                    return;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// JSContent
    /// </summary>
    public class JSContent
    {
        /// <summary>
        /// Start
        /// </summary>
        public string Start { get; set; }
        /// <summary>
        /// FunName
        /// </summary>
        public string FunName { get; set; }
        /// <summary>
        /// Body
        /// </summary>
        public string Body { get; set; }
        /// <summary>
        /// End
        /// </summary>
        public string End { get; set; }
    }
}
