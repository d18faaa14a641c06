// Stand-in for the VALRELIO platform logging (VALRELIO.Runtime.Common.Logging), which no registry serves.
namespace VALRELIO.Runtime.Common.Logging
{
    public enum LogLevel
    {
        Trace,
        Fine,
        Debug,
        Info,
        Warn,
        Error
    }
}
