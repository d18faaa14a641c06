/*
 * Generic base for range rules that holds a lower and upper value, a bound type for each and a
 * negation flag, all as plain fields with no change notification. GetRangeDiscrip builds a
 * readable description from the lower part, the upper part or both joined by a comma. It returns a
 * fixed text when both bounds are Ignore. Negation turns each comparison into its complement: an
 * inclusive lower bound of 5 reads "大于等于5" normally and "小于5" when negated. ToString is a separate
 * format that quotes the values and does not consult IsNegated.
 */
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public abstract class RangeRuleInfo<T> : ConstraintRuleInfo, IRangeRuleInfo<T>
    {
        private T lower;
        public T Lower
        {
            get
            {
                return lower;
            }
            set
            {
                lower = value;
            }
        }


        private BoundType lowerBound;
        public BoundType LowerBound
        {
            get
            {
                return lowerBound;
            }
            set
            {
                lowerBound = value;
            }
        }

        private T upper;
        public T Upper
        {
            get
            {
                return upper;
            }
            set
            {
                upper = value;
            }
        }

        private BoundType upperBound;
        public BoundType UpperBound
        {
            get
            {
                return upperBound;
            }
            set
            {
                upperBound = value;
            }
        }

        private bool negated;
        public bool IsNegated
        {
            get
            {
                return negated;
            }
            set
            {
                negated = value;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // A bound word is written only for a non-Ignore bound, while both values are always
            // appended. For example, lower 1 Inclusive and upper 9 Exclusive give "大于等于'1',
            // 小于'9'".
            if (lowerBound != BoundType.Ignore)
            {
                sb.AppendFormat($"{(lowerBound == BoundType.Inclusive ? "大于等于" : "大于")}");
            }
            sb.Append("'").Append(lower.ToString()).Append("'");

            if (upperBound != BoundType.Ignore)
            {
                sb.Append(", ").AppendFormat($"{(upperBound == BoundType.Inclusive ? "小于等于" : "小于")}");
            }
            sb.Append("'").Append(upper.ToString()).Append("'");

            return sb.ToString();
        }

        protected RangeRuleInfo() : base()
        {
        }

        protected string GetRangeDiscrip(string Lower, BoundType LowerBound, string Upper, BoundType UpperBound, bool IsNegated)
        {
            string ruleDiscrip = "";
            // When both bounds are Ignore, the rule constrains nothing, so a fixed text meaning
            // "meaningless rule" is returned.
            if (LowerBound == BoundType.Ignore && UpperBound == BoundType.Ignore)
            {
                return "无意义的规则";
            }
            else if (LowerBound == BoundType.Ignore)
            {
                ruleDiscrip = GetUpperBoundDiscrip(Upper, UpperBound, IsNegated);
                return ruleDiscrip;
            }
            else if (UpperBound == BoundType.Ignore)
            {
                ruleDiscrip = GetLowerBoundDiscrip(Lower, LowerBound, IsNegated);
                return ruleDiscrip;
            }

            // With both bounds set, the two parts are joined by a comma. Lower "1" Inclusive and
            // upper "9" Exclusive give "大于等于1,小于9", or "小于1,大于等于9" when negated.
            ruleDiscrip = GetLowerBoundDiscrip(Lower, LowerBound, IsNegated) + "," + GetUpperBoundDiscrip(Upper, UpperBound, IsNegated);

            return ruleDiscrip;
        }

        /// <summary>
        /// The parameter named lowerBound here receives the upper bound's type from
        /// GetRangeDiscrip.
        /// </summary>
        protected string GetUpperBoundDiscrip(string upperValue, BoundType lowerBound, bool IsNegated = false)
        {
            string ruleDiscrip = "";

            if (lowerBound == BoundType.Ignore)
            {
                return ruleDiscrip;
            }

            // Negating an upper bound flips it to a lower comparison. An inclusive bound (at most
            // x) becomes "大于x", and an exclusive bound (less than x) becomes "大于等于x".
            if (IsNegated)
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    ruleDiscrip = "大于" + upperValue;
                }
                else
                {
                    ruleDiscrip = "大于等于" + upperValue;
                }
            }
            else
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    ruleDiscrip = "小于等于" + upperValue;
                }
                else
                {
                    ruleDiscrip = "小于" + upperValue;
                }
            }

            return ruleDiscrip;
        }

        protected string GetLowerBoundDiscrip(string lowerValue, BoundType lowerBound, bool IsNegated = false)
        {
            string ruleDiscrip = "";
            if (lowerBound == BoundType.Ignore)
            {
                return ruleDiscrip;
            }

            // Negating a lower bound flips it to an upper comparison. An inclusive bound (at least
            // x) becomes "小于x", and an exclusive bound (more than x) becomes "小于等于x".
            if (IsNegated)
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    ruleDiscrip = "小于" + lowerValue;
                }
                else
                {
                    ruleDiscrip = "小于等于" + lowerValue;
                }
            }
            else
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    ruleDiscrip = "大于等于" + lowerValue;
                }
                else
                {
                    ruleDiscrip = "大于" + lowerValue;
                }
            }

            return ruleDiscrip;
        }
    }
}
