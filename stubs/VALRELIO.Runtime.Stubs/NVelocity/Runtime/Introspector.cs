// Stand-in for the third-party NVelocity template engine, which no registry serves.
// How $a.b, $a.M(args) and $a[i] find .NET members: properties (also of interfaces, so explicit implementations
// count), then fields, case-insensitively when no exact match, then GetB()/IsB(), then dictionary keys, a string
// indexer or Get(string). Overloads are chosen by argument count, then by how well the argument values convert.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace NVelocity.Runtime
{
    internal static class Introspector
    {
        private const BindingFlags InstanceMembers = BindingFlags.Public | BindingFlags.Instance;
        private const int NoMatch = int.MaxValue;

        private static readonly ConcurrentDictionary<string, MemberInfo> getters = new ConcurrentDictionary<string, MemberInfo>();
        private static readonly ConcurrentDictionary<string, MethodInfo[]> methods = new ConcurrentDictionary<string, MethodInfo[]>();
        private static readonly MemberInfo none = typeof(Introspector);

        #region read

        public static bool TryGetMember(object target, string name, out object value)
        {
            Type type = target.GetType();
            MemberInfo member = getters.GetOrAdd(type.AssemblyQualifiedName + "|" + name, key => FindGetter(type, name) ?? none);
            if (member != none)
            {
                value = Read(member, target);
                return true;
            }
            IDictionary dictionary = target as IDictionary;
            if (dictionary != null)
            {
                try
                {
                    if (dictionary.Contains(name))
                    {
                        value = dictionary[name];
                        return true;
                    }
                }
                catch (ArgumentException)
                {
                    // keys of another type
                }
            }
            PropertyInfo indexer = FindIndexer(type, typeof(string));
            if (indexer != null)
            {
                try
                {
                    value = indexer.GetValue(target, new object[] { name });
                    return true;
                }
                catch (TargetInvocationException e)
                {
                    if (!(e.InnerException is KeyNotFoundException || e.InnerException is ArgumentException))
                    {
                        throw;
                    }
                }
            }
            MethodInfo get = type.GetMethod("Get", InstanceMembers, null, new[] { typeof(string) }, null)
                ?? type.GetMethod("get", InstanceMembers, null, new[] { typeof(string) }, null);
            if (get != null && get.ReturnType != typeof(void))
            {
                value = get.Invoke(target, new object[] { name });
                return true;
            }
            value = null;
            return false;
        }

        private static MemberInfo FindGetter(Type type, string name)
        {
            foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (PropertyInfo property in Properties(type))
                {
                    if (property.CanRead && string.Equals(property.Name, name, comparison))
                    {
                        return property;
                    }
                }
                foreach (FieldInfo field in type.GetFields(InstanceMembers))
                {
                    if (string.Equals(field.Name, name, comparison))
                    {
                        return field;
                    }
                }
            }
            foreach (MethodInfo method in Methods(type))
            {
                if (method.GetParameters().Length == 0 && method.ReturnType != typeof(void) && !method.IsSpecialName
                    && (string.Equals(method.Name, "Get" + name, StringComparison.OrdinalIgnoreCase)
                        || (method.ReturnType == typeof(bool) && string.Equals(method.Name, "Is" + name, StringComparison.OrdinalIgnoreCase))))
                {
                    return method;
                }
            }
            return null;
        }

        private static object Read(MemberInfo member, object target)
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
            {
                return property.GetValue(target, null);
            }
            FieldInfo field = member as FieldInfo;
            if (field != null)
            {
                return field.GetValue(target);
            }
            return ((MethodInfo)member).Invoke(target, null);
        }

        /// <summary>The non-indexed properties of the class (most derived first), then of its interfaces.</summary>
        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (PropertyInfo property in t.GetProperties(InstanceMembers | BindingFlags.DeclaredOnly))
                {
                    if (property.GetIndexParameters().Length == 0)
                    {
                        yield return property;
                    }
                }
            }
            foreach (Type contract in type.GetInterfaces())
            {
                foreach (PropertyInfo property in contract.GetProperties())
                {
                    if (property.GetIndexParameters().Length == 0)
                    {
                        yield return property;
                    }
                }
            }
        }

        /// <summary>The public methods of the class, then of its interfaces (explicit implementations).</summary>
        private static IEnumerable<MethodInfo> Methods(Type type)
        {
            foreach (MethodInfo method in type.GetMethods(InstanceMembers))
            {
                yield return method;
            }
            foreach (Type contract in type.GetInterfaces())
            {
                foreach (MethodInfo method in contract.GetMethods())
                {
                    yield return method;
                }
            }
        }

        private static PropertyInfo FindIndexer(Type type, Type keyType)
        {
            foreach (PropertyInfo property in Properties(type, true))
            {
                ParameterInfo[] parameters = property.GetIndexParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType == keyType && property.CanRead)
                {
                    return property;
                }
            }
            return null;
        }

        private static IEnumerable<PropertyInfo> Properties(Type type, bool indexed)
        {
            foreach (PropertyInfo property in type.GetProperties(InstanceMembers))
            {
                if (property.GetIndexParameters().Length > 0)
                {
                    yield return property;
                }
            }
            foreach (Type contract in type.GetInterfaces())
            {
                foreach (PropertyInfo property in contract.GetProperties())
                {
                    if (property.GetIndexParameters().Length > 0)
                    {
                        yield return property;
                    }
                }
            }
        }

        #endregion

        #region invoke

        /// <summary>Calls the best overload of the method; false when there is none. A void method yields "".</summary>
        public static bool TryInvoke(object target, string name, object[] arguments, out object result)
        {
            Type type = target.GetType();
            MethodInfo[] candidates = methods.GetOrAdd(type.AssemblyQualifiedName + "|" + name, key => FindMethods(type, name));
            MethodInfo best = null;
            object[] bestArguments = null;
            int bestCost = NoMatch;
            foreach (MethodInfo candidate in candidates)
            {
                object[] converted;
                int cost = Bind(candidate.GetParameters(), arguments, out converted);
                if (cost < bestCost)
                {
                    best = candidate;
                    bestArguments = converted;
                    bestCost = cost;
                }
            }
            if (best != null)
            {
                object value = best.Invoke(target, bestArguments);
                result = best.ReturnType == typeof(void) ? string.Empty : value;
                return true;
            }
            // the Java spellings templates often use
            if (arguments.Length == 1 && string.Equals(name, "get", StringComparison.OrdinalIgnoreCase))
            {
                return TryGetIndex(target, arguments[0], out result);
            }
            if (arguments.Length == 0 && (string.Equals(name, "size", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "length", StringComparison.OrdinalIgnoreCase)))
            {
                return TryGetMember(target, target is Array || target is string ? "Length" : "Count", out result);
            }
            result = null;
            return false;
        }

        private static MethodInfo[] FindMethods(Type type, string name)
        {
            foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                List<MethodInfo> found = new List<MethodInfo>();
                foreach (MethodInfo method in Methods(type))
                {
                    if (!method.ContainsGenericParameters && string.Equals(method.Name, name, comparison))
                    {
                        found.Add(method);
                    }
                }
                if (found.Count > 0)
                {
                    return found.ToArray();
                }
            }
            return new MethodInfo[0];
        }

        /// <summary>The cost of calling with these arguments (lower is better), NoMatch when they do not fit.</summary>
        private static int Bind(ParameterInfo[] parameters, object[] arguments, out object[] converted)
        {
            converted = null;
            int count = parameters.Length;
            bool hasParams = count > 0 && parameters[count - 1].IsDefined(typeof(ParamArrayAttribute), false);
            if (arguments.Length == count)
            {
                object[] values = new object[count];
                int cost = 0;
                bool fits = true;
                for (int i = 0; i < count && fits; i++)
                {
                    int one;
                    fits = TryConvert(arguments[i], parameters[i].ParameterType, out values[i], out one);
                    cost += one;
                }
                if (fits)
                {
                    converted = values;
                    return cost;
                }
            }
            if (hasParams && arguments.Length >= count - 1)
            {
                object[] values = new object[count];
                int cost = 10;
                for (int i = 0; i < count - 1; i++)
                {
                    int one;
                    if (!TryConvert(arguments[i], parameters[i].ParameterType, out values[i], out one))
                    {
                        return NoMatch;
                    }
                    cost += one;
                }
                Type elementType = parameters[count - 1].ParameterType.GetElementType();
                Array rest = Array.CreateInstance(elementType, arguments.Length - count + 1);
                for (int i = count - 1; i < arguments.Length; i++)
                {
                    object item;
                    int one;
                    if (!TryConvert(arguments[i], elementType, out item, out one))
                    {
                        return NoMatch;
                    }
                    rest.SetValue(item, i - count + 1);
                    cost += one;
                }
                values[count - 1] = rest;
                converted = values;
                return cost;
            }
            if (arguments.Length < count)
            {
                object[] values = new object[count];
                int cost = 10;
                for (int i = 0; i < count; i++)
                {
                    if (i >= arguments.Length)
                    {
                        if (!parameters[i].IsOptional)
                        {
                            return NoMatch;
                        }
                        values[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : Type.Missing;
                        continue;
                    }
                    int one;
                    if (!TryConvert(arguments[i], parameters[i].ParameterType, out values[i], out one))
                    {
                        return NoMatch;
                    }
                    cost += one;
                }
                converted = values;
                return cost;
            }
            return NoMatch;
        }

        /// <summary>
        /// Converts a template value to a parameter type: as it is when it is an instance (exact type best, object
        /// worst), numbers between numeric types when the value fits, names or numbers to enums, one-char strings
        /// and chars.
        /// </summary>
        public static bool TryConvert(object value, Type type, out object converted, out int cost)
        {
            converted = value;
            cost = 0;
            if (type.IsByRef || type.IsPointer)
            {
                return false;
            }
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                cost = 1;
                return !type.IsValueType || underlying != type;
            }
            Type valueType = value.GetType();
            if (valueType == underlying)
            {
                return true;
            }
            if (underlying.IsAssignableFrom(valueType))
            {
                cost = underlying == typeof(object) ? 4 : (underlying.IsInterface ? 2 : 1);
                return true;
            }
            try
            {
                if (underlying.IsEnum)
                {
                    string name = value as string;
                    if (name != null)
                    {
                        converted = Enum.Parse(underlying, name, true);
                        cost = 3;
                        return true;
                    }
                    if (Operators.IsIntegral(value))
                    {
                        converted = Enum.ToObject(underlying, value);
                        cost = 3;
                        return true;
                    }
                    return false;
                }
                if (Operators.IsNumeric(value) && Operators.IsNumericType(underlying))
                {
                    bool toIntegral = Operators.IsIntegralType(underlying);
                    if (toIntegral && !Operators.IsIntegral(value))
                    {
                        long whole;
                        if (!Operators.TryGetInteger(value, out whole))
                        {
                            return false;
                        }
                        value = whole;
                        cost = 1;
                    }
                    converted = Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
                    cost += 2;
                    return true;
                }
                if (underlying == typeof(string) && value is char)
                {
                    converted = value.ToString();
                    cost = 2;
                    return true;
                }
                if (underlying == typeof(char) && value is string && ((string)value).Length == 1)
                {
                    converted = ((string)value)[0];
                    cost = 2;
                    return true;
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OverflowException)
            {
            }
            catch (InvalidCastException)
            {
            }
            return false;
        }

        #endregion

        #region index, write

        /// <summary>$a[i]: a list or array element, a dictionary value, or an indexer (not of a string).</summary>
        public static bool TryGetIndex(object target, object index, out object value)
        {
            value = null;
            if (target is string)
            {
                // as in Velocity, a string has no elements
                return false;
            }
            long position;
            IList list = target as IList;
            if (list != null && Operators.TryGetInteger(index, out position))
            {
                if (position < 0 || position >= list.Count)
                {
                    return false;
                }
                value = list[(int)position];
                return true;
            }
            IDictionary dictionary = target as IDictionary;
            if (dictionary != null && index != null)
            {
                try
                {
                    if (dictionary.Contains(index))
                    {
                        value = dictionary[index];
                        return true;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            foreach (PropertyInfo indexer in Properties(target.GetType(), true))
            {
                ParameterInfo[] parameters = indexer.GetIndexParameters();
                object key;
                int cost;
                if (parameters.Length == 1 && indexer.CanRead && TryConvert(index, parameters[0].ParameterType, out key, out cost))
                {
                    try
                    {
                        value = indexer.GetValue(target, new[] { key });
                        return true;
                    }
                    catch (TargetInvocationException e)
                    {
                        if (e.InnerException is KeyNotFoundException || e.InnerException is ArgumentException)
                        {
                            return false;
                        }
                        throw;
                    }
                }
            }
            return false;
        }

        /// <summary>#set($a.b = v): a writable property or field (exact name first), else a dictionary key or string indexer.</summary>
        public static bool TrySetMember(object target, string name, object value)
        {
            Type type = target.GetType();
            foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (PropertyInfo property in Properties(type))
                {
                    object converted;
                    int cost;
                    if (property.CanWrite && string.Equals(property.Name, name, comparison) && TryConvert(value, property.PropertyType, out converted, out cost))
                    {
                        property.SetValue(target, converted, null);
                        return true;
                    }
                }
                foreach (FieldInfo field in type.GetFields(InstanceMembers))
                {
                    object converted;
                    int cost;
                    if (!field.IsInitOnly && string.Equals(field.Name, name, comparison) && TryConvert(value, field.FieldType, out converted, out cost))
                    {
                        field.SetValue(target, converted);
                        return true;
                    }
                }
            }
            return TrySetIndex(target, name, value);
        }

        public static bool TrySetIndex(object target, object index, object value)
        {
            long position;
            IList list = target as IList;
            if (list != null && !list.IsReadOnly && Operators.TryGetInteger(index, out position))
            {
                if (position < 0 || position >= list.Count)
                {
                    return false;
                }
                list[(int)position] = value;
                return true;
            }
            IDictionary dictionary = target as IDictionary;
            if (dictionary != null && !dictionary.IsReadOnly && index != null)
            {
                try
                {
                    dictionary[index] = value;
                    return true;
                }
                catch (ArgumentException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
            foreach (PropertyInfo indexer in Properties(target.GetType(), true))
            {
                ParameterInfo[] parameters = indexer.GetIndexParameters();
                object key, converted;
                int cost;
                if (parameters.Length == 1 && indexer.CanWrite && TryConvert(index, parameters[0].ParameterType, out key, out cost)
                    && TryConvert(value, indexer.PropertyType, out converted, out cost))
                {
                    indexer.SetValue(target, converted, new[] { key });
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
