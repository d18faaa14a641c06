/*
 * Builds exception messages either from an error code, whose text is looked up for the current
 * culture, or from a plain format string.
 */
using System;
using VALRELIO.Runtime.Core;

namespace VALRELIO.Runtime.Metadata
{
    /// <summary>
    /// 元数据异常。消息可以是异常编码（如"000012$CAN_NOT_FIND_PROPERTY"），其文本取自resource元数据中同名的资源项
    /// </summary>
    [Serializable]
    public class VALRELIOMetadataException : Exception
    {
        public VALRELIOMetadataException(string code, params object[] args)
            : base(FormatMessage(code, args))
        {
        }

        public VALRELIOMetadataException(Exception innerException, string code, params object[] args)
            : base(FormatMessage(code, args), innerException)
        {
        }

        private static string FormatMessage(string code, object[] args)
        {
            bool hasArgs = args != null && args.Length > 0;
            // Only a '$' after the first character marks a code: "000012$CAN_NOT_FIND_PROPERTY" is
            // a code, while "$X" and "X" are treated as format strings.
            if (code != null && code.IndexOf('$') > 0)
            {
                string text = VALRELIOExceptionMetadatCache.GetMessage(code, SystemInfo.Instance.GetCulture(SystemInfo.Instance.CurrentCultureKey));
                if (!String.IsNullOrEmpty(text))
                {
                    // If the resource text's placeholders do not fit the arguments, String.Format
                    // throws FormatException, which is swallowed so the fallback below is used.
                    try
                    {
                        return hasArgs ? String.Format(text, args) : text;
                    }
                    catch (FormatException)
                    {
                    }
                }
                // Fallback when no usable text is found: code "E$X" with arguments 1 and 2 gives
                // "E$X: 1, 2".
                return hasArgs ? code + ": " + String.Join(", ", args) : code;
            }
            // Here a FormatException is not caught and propagates out of the constructor.
            return hasArgs ? String.Format(code, args) : code;
        }
    }
}
