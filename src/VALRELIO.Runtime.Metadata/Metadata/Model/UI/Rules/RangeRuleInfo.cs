/*
 * Generic base for range rules over values of type T. It stores a lower and an upper limit, a
 * BoundType for each and a negation flag. Each setter notifies listeners with the old and new
 * values when notification is on. The number and date subclasses replace its ToString with their
 * own descriptions.
 */
using System;
using System.Text;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 范围规则
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class RangeRuleInfo<T> : ConstraintRuleInfo, IRangeRuleInfo<T>
    {
        /// <summary>
        /// Holds the default of T until set: null for string limits and DateTime.MinValue for
        /// dates.
        /// </summary>
        private T lower;
        /// <summary>
        /// 下限值
        /// </summary>
        public T Lower
        {
            get { return lower; }
            set
            {
                if (NotifyEnabled)
                {
                    T oldVal = Lower;
                    this.lower = value;
                    OnPropertyChanged("Lower", oldVal, value);
                }
                else
                {
                    this.lower = value;
                }
            }
        }

        private BoundType lowerBound;
        /// <summary>
        /// 含下限的方式
        /// </summary>
        public BoundType LowerBound
        {
            get { return lowerBound; }
            set
            {
                if (NotifyEnabled)
                {
                    // Each setter reads the old value through its getter before assigning, so
                    // OnPropertyChanged receives the previous value and the new one.
                    BoundType oldVal = LowerBound;
                    this.lowerBound = value;
                    OnPropertyChanged("LowerBound", oldVal, value);
                }
                else
                {
                    this.lowerBound = value;
                }
            }
        }

        private T upper;
        /// <summary>
        /// 上限值
        /// </summary>
        public T Upper
        {
            get { return upper; }
            set
            {
                if (NotifyEnabled)
                {
                    T oldVal = Upper;
                    this.upper = value;
                    OnPropertyChanged("Upper", oldVal, value);
                }
                else
                {

                    this.upper = value;
                }
            }
        }

        private BoundType upperBound;
        /// <summary>
        /// 含上限的方式
        /// </summary>
        public BoundType UpperBound
        {
            get { return upperBound; }
            set
            {
                if (NotifyEnabled)
                {
                    BoundType oldVal = UpperBound;
                    this.upperBound = value;
                    OnPropertyChanged("UpperBound", oldVal, value);
                }
                else
                {
                    this.upperBound = value;
                }
            }
        }

        /// <summary>
        /// The subclasses pass this flag to RuleInfoHelper; this class's own ToString does not read
        /// it.
        /// </summary>
        private bool negated;
        /// <summary>
        /// 是否表示介于之外
        /// </summary>
        public bool IsNegated
        {
            get
            {
                return negated;
            }
            set
            {
                if (NotifyEnabled)
                {
                    Boolean oldVal = IsNegated;
                    this.negated = value;
                    OnPropertyChanged("IsNegated", oldVal, value);
                }
                else
                {
                    this.negated = value;
                }
            }
        }

        /// <summary>
        /// Builds the bound words and the quoted limits. For LowerBound Inclusive with 1 and an
        /// UpperBound that is neither Ignore nor Inclusive with 10, the result is 大于等于'1', 小于'10'.
        /// </summary>
        public override string ToString()
        {
            StringBuilder toString = new StringBuilder();

            if (lowerBound != BoundType.Ignore)
            {
                // Any bound kind other than Ignore and Inclusive is written as a strict
                // comparison.
                toString.AppendFormat(lowerBound == BoundType.Inclusive ? "大于等于" : "大于");
            }
            toString.Append("'").Append(lower.ToString()).Append("'");
            if (upperBound != BoundType.Ignore)
            {
                toString.Append(", ")
                    .AppendFormat(upperBound == BoundType.Inclusive ? "小于等于" : "小于");
            }
            toString.Append("'").Append(upper.ToString()).Append("'");
            return toString.ToString();
        }
    }
}
