// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// One broken rule.
    /// </summary>
    public class ValidationResult
    {
        public ValidationResult(string message, ValidationURI validationUri, ResultType level)
        {
            this.Message = message;
            this.ValidationURI = validationUri;
            this.Level = level;
        }

        public string Message { get; private set; }

        public ValidationURI ValidationURI { get; private set; }

        public ResultType Level { get; private set; }

        public override string ToString()
        {
            return this.Level + " " + this.ValidationURI + ": " + this.Message;
        }
    }
}
