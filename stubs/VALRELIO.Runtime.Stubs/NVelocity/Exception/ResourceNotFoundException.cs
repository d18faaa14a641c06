// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.Exception
{
    /// <summary>
    /// No configured resource loader can supply the named template or resource.
    /// </summary>
    public class ResourceNotFoundException : VelocityException
    {
        public ResourceNotFoundException(string message)
            : base(message)
        {
        }

        public ResourceNotFoundException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
