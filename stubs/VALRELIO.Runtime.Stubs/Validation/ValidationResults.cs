// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
using System.Collections;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// The results of a validation: one for each broken rule.
    /// </summary>
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results = new List<ValidationResult>();

        public void AddResult(ValidationResult result)
        {
            this.results.Add(result);
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return this.results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
