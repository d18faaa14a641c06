// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.Exception
{
    /// <summary>
    /// Base of the engine's exceptions (configuration errors, too deep #parse or macro recursion).
    /// </summary>
    public class VelocityException : System.Exception
    {
        public VelocityException(string message)
            : base(message)
        {
        }

        public VelocityException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
