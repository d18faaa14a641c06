// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.Exception
{
    /// <summary>
    /// The template text is not valid VTL (an unclosed block, a bad directive argument, ...).
    /// </summary>
    public class ParseErrorException : VelocityException
    {
        public ParseErrorException(string message)
            : base(message)
        {
        }

        public ParseErrorException(string message, string templateName, int lineNumber, int columnNumber)
            : base(message + " (" + templateName + ", line " + lineNumber + ", column " + columnNumber + ")")
        {
        }
    }
}
