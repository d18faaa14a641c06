// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.Exception
{
    /// <summary>
    /// A method or property getter called from a template threw; the inner exception is what it threw.
    /// </summary>
    public class MethodInvocationException : VelocityException
    {
        public MethodInvocationException(string message, System.Exception innerException, string methodName,
            string referenceName, string templateName, int lineNumber, int columnNumber)
            : base(message + " (" + templateName + ", line " + lineNumber + ", column " + columnNumber + ")", innerException)
        {
            this.MethodName = methodName;
            this.ReferenceName = referenceName;
            this.TemplateName = templateName;
            this.LineNumber = lineNumber;
            this.ColumnNumber = columnNumber;
        }

        public string MethodName { get; private set; }

        /// <summary>The reference as written in the template, e.g. $helper.GetName($entity).</summary>
        public string ReferenceName { get; private set; }

        public string TemplateName { get; private set; }

        public int LineNumber { get; private set; }

        public int ColumnNumber { get; private set; }
    }
}
