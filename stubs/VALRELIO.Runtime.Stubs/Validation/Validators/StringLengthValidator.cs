// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
using System;

namespace VALRELIO.Runtime.Validation.Validators
{
    /// <summary>
    /// Checks the length of a string against its bounds; null passes. The message takes {3} the value, {4} the lower
    /// and {5} the upper bound.
    /// </summary>
    public class StringLengthValidator : Validator
    {
        private readonly int lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly int upperBound;
        private readonly RangeBoundaryType upperBoundType;

        public StringLengthValidator(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
            : base(null, null)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
        }

        protected override string DefaultMessageTemplate
        {
            get { return "【{3}】的长度必须在{4}和{5}之间"; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string text = objectToValidate as string;
            if (objectToValidate == null || (text != null && this.InRange(text.Length)))
            {
                return;
            }
            this.LogValidationResult(validationResults,
                this.GetMessage(objectToValidate, validationUri, Convert.ToString(objectToValidate), this.lowerBound.ToString(), this.upperBound.ToString()),
                currentTarget, validationUri);
        }

        private bool InRange(int length)
        {
            bool lowerOk = this.lowerBoundType == RangeBoundaryType.Ignore
                || (this.lowerBoundType == RangeBoundaryType.Inclusive ? length >= this.lowerBound : length > this.lowerBound);
            bool upperOk = this.upperBoundType == RangeBoundaryType.Ignore
                || (this.upperBoundType == RangeBoundaryType.Inclusive ? length <= this.upperBound : length < this.upperBound);
            return lowerOk && upperOk;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class StringLengthValidatorAttribute : ValueValidatorAttribute
    {
        private readonly int lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly int upperBound;
        private readonly RangeBoundaryType upperBoundType;

        public StringLengthValidatorAttribute(int upperBound)
            : this(0, RangeBoundaryType.Ignore, upperBound, RangeBoundaryType.Inclusive)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, int upperBound)
            : this(lowerBound, RangeBoundaryType.Inclusive, upperBound, RangeBoundaryType.Inclusive)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new StringLengthValidator(this.lowerBound, this.lowerBoundType, this.upperBound, this.upperBoundType);
        }
    }
}
