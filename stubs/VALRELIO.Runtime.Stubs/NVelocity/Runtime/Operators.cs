// Stand-in for the third-party NVelocity template engine, which no registry serves.
// Truth, equality, ordering, arithmetic and text of template values, the way Velocity treats them.
using System;
using System.Globalization;

namespace NVelocity.Runtime
{
    internal static class Operators
    {
        /// <summary>null and false are false; every other value is true.</summary>
        public static bool IsTrue(object value)
        {
            if (value == null)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            return true;
        }

        /// <summary>The text a value renders as; numbers in the invariant culture.</summary>
        public static string ToText(object value)
        {
            if (value == null)
            {
                return null;
            }
            string text = value as string;
            if (text != null)
            {
                return text;
            }
            if (IsNumeric(value))
            {
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        public static bool IsNumeric(object value)
        {
            return value != null && IsNumericType(value.GetType());
        }

        public static bool IsNumericType(Type type)
        {
            if (type.IsEnum)
            {
                return false;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsIntegral(object value)
        {
            return value != null && IsIntegralType(value.GetType());
        }

        public static bool IsIntegralType(Type type)
        {
            if (!IsNumericType(type))
            {
                return false;
            }
            TypeCode code = Type.GetTypeCode(type);
            return code != TypeCode.Single && code != TypeCode.Double && code != TypeCode.Decimal;
        }

        private static bool IsFloating(object value)
        {
            return value is float || value is double;
        }

        /// <summary>
        /// Numbers compare by value; values of one type by Equals; values of different types by their text
        /// (so an enum equals its name).
        /// </summary>
        public static bool AreEqual(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null && right == null;
            }
            if (IsNumeric(left) && IsNumeric(right))
            {
                return CompareNumbers(left, right) == 0;
            }
            if (left.GetType() == right.GetType())
            {
                return left.Equals(right);
            }
            return string.Equals(ToText(left), ToText(right), StringComparison.Ordinal);
        }

        /// <summary>The order of two values, or null when they cannot be ordered.</summary>
        public static int? Compare(object left, object right)
        {
            if (left == null || right == null)
            {
                return null;
            }
            if (IsNumeric(left) && IsNumeric(right))
            {
                return CompareNumbers(left, right);
            }
            if (left is string && right is string)
            {
                return Math.Sign(string.CompareOrdinal((string)left, (string)right));
            }
            if (left.GetType() == right.GetType() && left is IComparable)
            {
                return Math.Sign(((IComparable)left).CompareTo(right));
            }
            return null;
        }

        private static int CompareNumbers(object left, object right)
        {
            if (IsFloating(left) || IsFloating(right))
            {
                return Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture));
            }
            return Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// + - * / % on numbers (integers stay integers, integer division truncates); + with a string operand
        /// concatenates. Null when an operand is null or not a number, or on division by zero.
        /// </summary>
        public static object Arithmetic(string op, object left, object right)
        {
            if (left == null || right == null)
            {
                return null;
            }
            if (op == "+" && (left is string || right is string))
            {
                return ToText(left) + ToText(right);
            }
            if (!IsNumeric(left) || !IsNumeric(right))
            {
                return null;
            }
            try
            {
                if (IsIntegral(left) && IsIntegral(right) && !(left is ulong) && !(right is ulong))
                {
                    long a = Convert.ToInt64(left, CultureInfo.InvariantCulture);
                    long b = Convert.ToInt64(right, CultureInfo.InvariantCulture);
                    switch (op)
                    {
                        case "+": return Narrow(checked(a + b));
                        case "-": return Narrow(checked(a - b));
                        case "*": return Narrow(checked(a * b));
                        case "/": return b == 0 ? null : (object)Narrow(a / b);
                        case "%": return b == 0 ? null : (object)Narrow(a % b);
                    }
                    return null;
                }
                if (!IsFloating(left) && !IsFloating(right))
                {
                    decimal a = Convert.ToDecimal(left, CultureInfo.InvariantCulture);
                    decimal b = Convert.ToDecimal(right, CultureInfo.InvariantCulture);
                    switch (op)
                    {
                        case "+": return a + b;
                        case "-": return a - b;
                        case "*": return a * b;
                        case "/": return b == 0 ? null : (object)(a / b);
                        case "%": return b == 0 ? null : (object)(a % b);
                    }
                    return null;
                }
            }
            catch (OverflowException)
            {
            }
            double x = Convert.ToDouble(left, CultureInfo.InvariantCulture);
            double y = Convert.ToDouble(right, CultureInfo.InvariantCulture);
            switch (op)
            {
                case "+": return x + y;
                case "-": return x - y;
                case "*": return x * y;
                case "/": return y == 0 ? null : (object)(x / y);
                case "%": return y == 0 ? null : (object)(x % y);
            }
            return null;
        }

        public static bool TryGetInteger(object value, out long result)
        {
            result = 0;
            if (IsIntegral(value))
            {
                if (value is ulong && (ulong)value > long.MaxValue)
                {
                    return false;
                }
                result = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                return true;
            }
            if (IsNumeric(value))
            {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (d == Math.Floor(d) && d >= long.MinValue && d <= long.MaxValue)
                {
                    result = (long)d;
                    return true;
                }
            }
            return false;
        }

        /// <summary>An int when the value fits, else a long.</summary>
        public static object Narrow(long value)
        {
            if (value >= int.MinValue && value <= int.MaxValue)
            {
                return (int)value;
            }
            return value;
        }
    }
}
