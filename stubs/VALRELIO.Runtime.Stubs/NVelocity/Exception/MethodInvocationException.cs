// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.Exception
{
    /// <summary>
    /// A method or property getter called from a template threw; the inner exception is what it threw.
    /// </summary>
    public class MethodInvocationException : VelocityException
    {
        public MethodInvocationException(string message, System.Exception innerException, string templateName, int lineNumber, int columnNumber)
            : base(message + " (" + templateName + ", line " + lineNumber + ", column " + columnNumber + ")", innerException)
        {
        }
    }
}
