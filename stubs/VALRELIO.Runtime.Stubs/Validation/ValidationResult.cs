// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// One broken rule.
    /// </summary>
    public class ValidationResult
    {
        public ValidationResult(string message, object target, ValidationURI validationUri, string tag, Validator validator, ResultType level)
        {
            this.Message = message;
            this.Target = target;
            this.ValidationURI = validationUri;
            this.Tag = tag;
            this.Validator = validator;
            this.Level = level;
        }

        public string Message { get; private set; }

        public object Target { get; private set; }

        public ValidationURI ValidationURI { get; private set; }

        public string Tag { get; private set; }

        public Validator Validator { get; private set; }

        public ResultType Level { get; private set; }

        public override string ToString()
        {
            return this.Level + " " + this.ValidationURI + ": " + this.Message;
        }
    }
}
