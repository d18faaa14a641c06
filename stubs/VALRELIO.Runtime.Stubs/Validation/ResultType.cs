// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
namespace VALRELIO.Runtime.Validation
{
    public enum ResultType
    {
        Error,
        Warning,
        OutRunTime
    }
}
