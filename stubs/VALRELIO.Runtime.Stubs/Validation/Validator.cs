// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
using System;
using System.Linq;

namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// A rule. Its message template takes {0} the value, {1} the key of its ValidationURI, {2} the tag, {3}... the
    /// arguments that the validator passes.
    /// </summary>
    public abstract class Validator
    {
        private string messageTemplate;
        private readonly string tag;

        protected Validator(string messageTemplate, string tag)
        {
            this.messageTemplate = messageTemplate;
            this.tag = tag;
        }

        protected abstract string DefaultMessageTemplate { get; }

        /// <summary>
        /// The template set on the validator, else (read each time) its default template.
        /// </summary>
        public string MessageTemplate
        {
            get { return this.messageTemplate ?? this.DefaultMessageTemplate; }
            set { this.messageTemplate = value; }
        }

        public string Tag
        {
            get { return this.tag; }
        }

        public virtual ResultType Level
        {
            get { return ResultType.Error; }
        }

        /// <summary>
        /// Validates the target, whose object path is the key of the results.
        /// </summary>
        public void Validate(object target, ValidationResults validationResults)
        {
            this.DoValidate(target, target, new ValidationURI(ObjectPathOf(target), String.Empty), validationResults);
        }

        public ValidationResults Validate(object target)
        {
            ValidationResults results = new ValidationResults();
            this.Validate(target, results);
            return results;
        }

        protected abstract void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults);

        internal void Run(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            this.DoValidate(objectToValidate, currentTarget, validationUri, validationResults);
        }

        protected virtual string GetMessage(object objectToValidate, ValidationURI validationUri, params string[] args)
        {
            object[] values = new object[] { objectToValidate, validationUri == null ? String.Empty : validationUri.Key, this.Tag }
                .Concat(args ?? new string[0]).ToArray();
            return String.Format(this.MessageTemplate ?? String.Empty, values);
        }

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, ValidationURI validationUri)
        {
            validationResults.AddResult(new ValidationResult(message, validationUri, this.Level));
        }

        /// <summary>
        /// The value of the object's ObjectPath property, or "" when it has none.
        /// </summary>
        internal static string ObjectPathOf(object target)
        {
            if (target == null)
            {
                return String.Empty;
            }
            var property = target.GetType().GetProperty("ObjectPath", typeof(string));
            return property == null ? String.Empty : (string)property.GetValue(target, null) ?? String.Empty;
        }
    }
}
