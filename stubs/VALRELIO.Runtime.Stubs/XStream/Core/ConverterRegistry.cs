// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
// The configuration of one marshaller: converters, aliases, the field-omission rule, and the lookups built on them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using XStream.Core.Converters;

namespace XStream.Core
{
    internal sealed class ConverterRegistry
    {
        private static readonly Regex BackingField = new Regex(@"^<(.+)>k__BackingField$", RegexOptions.Compiled);

        private readonly object sync = new object();
        private readonly Dictionary<Type, IConverter> converters = new Dictionary<Type, IConverter>();
        private readonly List<ConditionalConverter> conditionals = new List<ConditionalConverter>();
        private IConverter defaultConverter;
        private Func<FieldInfo, bool> omitField;

        private readonly ConcurrentDictionary<string, Type> aliasToType = new ConcurrentDictionary<string, Type>();
        private readonly ConcurrentDictionary<Type, string> typeToAlias = new ConcurrentDictionary<Type, string>();
        private readonly ConcurrentDictionary<string, Type> typeNames = new ConcurrentDictionary<string, Type>();
        private readonly ConcurrentDictionary<Type, IConverter> lookups = new ConcurrentDictionary<Type, IConverter>();
        private readonly ConcurrentDictionary<Type, FieldEntry[]> fields = new ConcurrentDictionary<Type, FieldEntry[]>();
        private readonly ConcurrentDictionary<FieldInfo, string> fieldAliases = new ConcurrentDictionary<FieldInfo, string>();

        private readonly IConverter nullConverter;
        private readonly IConverter simpleConverter = new SimpleValueConverter();
        private readonly IConverter listConverter = new ListConverter();
        private readonly IConverter dictionaryConverter = new DictionaryConverter();
        private readonly IConverter objectConverter = new ObjectConverter();

        public ConverterRegistry()
        {
            this.nullConverter = new TrackingConverter(new NullConverter());
            this.Alias("object", typeof(object));
            this.Alias("string", typeof(string));
            this.Alias("boolean", typeof(bool));
            this.Alias("char", typeof(char));
            this.Alias("byte", typeof(byte));
            this.Alias("sbyte", typeof(sbyte));
            this.Alias("short", typeof(short));
            this.Alias("ushort", typeof(ushort));
            this.Alias("int", typeof(int));
            this.Alias("uint", typeof(uint));
            this.Alias("long", typeof(long));
            this.Alias("ulong", typeof(ulong));
            this.Alias("float", typeof(float));
            this.Alias("double", typeof(double));
            this.Alias("decimal", typeof(decimal));
            this.Alias("date", typeof(DateTime));
            this.Alias("guid", typeof(Guid));
            this.Alias("type", typeof(Type));
            this.Alias("byte-array", typeof(byte[]));
        }

        #region 配置

        /// <summary>Fields for which this returns true are neither written nor read.</summary>
        public Func<FieldInfo, bool> OmitField
        {
            get { return this.omitField; }
            set
            {
                this.omitField = value;
                this.fields.Clear();
            }
        }

        public void RegisterConverter(Type type, IConverter converter)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (converter == null) throw new ArgumentNullException("converter");
            lock (this.sync)
            {
                if (type == typeof(object))
                {
                    this.defaultConverter = converter;
                }
                else
                {
                    this.converters[type] = converter;
                    ConditionalConverter conditional = converter as ConditionalConverter;
                    if (conditional != null && !this.conditionals.Contains(conditional))
                    {
                        this.conditionals.Add(conditional);
                    }
                }
                this.lookups.Clear();
            }
        }

        /// <summary>alias names type: element names and class attributes resolve it, and type is written by the last alias given to it.</summary>
        public void Alias(string alias, Type type)
        {
            if (string.IsNullOrEmpty(alias)) throw new ArgumentException("An alias must not be empty.", "alias");
            if (type == null) throw new ArgumentNullException("type");
            this.aliasToType[alias] = type;
            this.typeToAlias[type] = alias;
            this.typeNames.Clear();
        }

        #endregion

        #region 转换器查找

        /// <summary>The converter for type (wrapped for the context's bookkeeping); null gives the null converter.</summary>
        public IConverter GetConverter(Type type)
        {
            if (type == null)
            {
                return this.nullConverter;
            }
            return this.lookups.GetOrAdd(type, t => new TrackingConverter(this.Find(t)));
        }

        // Order: registered for the type itself, for its generic type definition, a conditional converter that matches,
        // registered for a base class or an interface; then the built-in ones; then the default (typeof(object)) one.
        private IConverter Find(Type type)
        {
            IConverter converter;
            IConverter fallback;
            lock (this.sync)
            {
                if (this.TryGetRegistered(type, out converter))
                {
                    return converter;
                }
                foreach (ConditionalConverter conditional in this.conditionals)
                {
                    if (conditional.Match(type))
                    {
                        return conditional;
                    }
                }
                for (Type baseType = type.BaseType; baseType != null && baseType != typeof(object); baseType = baseType.BaseType)
                {
                    if (this.TryGetRegistered(baseType, out converter))
                    {
                        return converter;
                    }
                }
                foreach (Type face in type.GetInterfaces())
                {
                    if (this.TryGetRegistered(face, out converter))
                    {
                        return converter;
                    }
                }
                fallback = this.defaultConverter ?? this.objectConverter;
            }

            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                return ((TrackingConverter)this.GetConverter(underlying)).Inner;
            }
            if (SimpleValueConverter.CanConvert(type))
            {
                return this.simpleConverter;
            }
            if (DictionaryConverter.CanConvert(type))
            {
                return this.dictionaryConverter;
            }
            if (ListConverter.CanConvert(type))
            {
                return this.listConverter;
            }
            return fallback;
        }

        private bool TryGetRegistered(Type type, out IConverter converter)
        {
            if (type != typeof(object) && this.converters.TryGetValue(type, out converter))
            {
                return true;
            }
            if (type.IsGenericType && !type.IsGenericTypeDefinition
                && this.converters.TryGetValue(type.GetGenericTypeDefinition(), out converter))
            {
                return true;
            }
            converter = null;
            return false;
        }

        #endregion

        #region 字段

        /// <summary>The fields written for an object of type, base class fields first.</summary>
        public FieldEntry[] GetFields(Type type)
        {
            return this.fields.GetOrAdd(type, t => ComputeFields(t, this.omitField, this.FieldElementName));
        }

        public static FieldEntry[] ComputeFields(Type type, Func<FieldInfo, bool> omit, Func<FieldInfo, string> elementName)
        {
            // Most derived class first, so that a base class field with a name already used is the shadowed one.
            List<List<FieldEntry>> levels = new List<List<FieldEntry>>();
            HashSet<string> names = new HashSet<string>();
            for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
            {
                List<FieldEntry> entries = new List<FieldEntry>();
                foreach (FieldInfo field in level.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || field.FieldType.IsPointer || typeof(Delegate).IsAssignableFrom(field.FieldType)
                        || (omit != null && omit(field)))
                    {
                        continue;
                    }
                    string name = elementName(field);
                    entries.Add(new FieldEntry(field, name, !names.Add(name)));
                }
                levels.Add(entries);
            }
            levels.Reverse();
            List<FieldEntry> result = new List<FieldEntry>();
            foreach (List<FieldEntry> entries in levels)
            {
                result.AddRange(entries);
            }
            return result.ToArray();
        }

        /// <summary>Writes and reads the field of the declaring type under the alias.</summary>
        public void AliasField(string alias, Type definedIn, string fieldName)
        {
            FieldInfo field = definedIn.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (field == null) throw new ArgumentException("No field " + fieldName + " in " + definedIn.FullName, "fieldName");
            this.fieldAliases[field] = alias;
            this.fields.Clear();
        }

        /// <summary>The element name of a field: its alias, else its name (the property name for an auto-property's backing field).</summary>
        public string FieldElementName(FieldInfo field)
        {
            string alias;
            return this.fieldAliases.TryGetValue(field, out alias) ? alias : DefaultFieldElementName(field);
        }

        public static string DefaultFieldElementName(FieldInfo field)
        {
            Match match = BackingField.Match(field.Name);
            return XmlConvert.EncodeLocalName(match.Success ? match.Groups[1].Value : field.Name);
        }

        #endregion

        #region 类型名

        /// <summary>Types are written as values of the type Type, not as System.RuntimeType.</summary>
        public static Type NormalizeRuntimeType(Type type)
        {
            return type != null && typeof(Type).IsAssignableFrom(type) ? typeof(Type) : type;
        }

        /// <summary>The element name of a value of type written without a field: its alias, else its type name.</summary>
        public string ElementName(Type type)
        {
            if (type == null)
            {
                return "null";
            }
            string alias;
            return XmlConvert.EncodeLocalName(this.typeToAlias.TryGetValue(type, out alias) ? alias : this.TypeName(type));
        }

        /// <summary>
        /// The name of type in a class attribute: its alias, else "Full.Name", "Element[]", or
        /// "Full.Generic`1[Argument]" (arguments named the same way).
        /// </summary>
        public string TypeName(Type type)
        {
            string alias;
            if (!type.IsGenericTypeDefinition && this.typeToAlias.TryGetValue(type, out alias))
            {
                return alias;
            }
            if (type.IsArray)
            {
                return this.TypeName(type.GetElementType()) + "[" + new string(',', type.GetArrayRank() - 1) + "]";
            }
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                List<string> arguments = new List<string>();
                foreach (Type argument in type.GetGenericArguments())
                {
                    arguments.Add(this.TypeName(argument));
                }
                return type.GetGenericTypeDefinition().FullName + "[" + string.Join(",", arguments.ToArray()) + "]";
            }
            return type.FullName ?? type.Name;
        }

        /// <summary>The type of an element name (an alias or an encoded type name).</summary>
        public Type ResolveElementName(string localName)
        {
            return this.ResolveTypeName(XmlConvert.DecodeName(localName));
        }

        /// <summary>The type of an alias or a type name; throws when there is none.</summary>
        public Type ResolveTypeName(string name)
        {
            Type type;
            if (this.aliasToType.TryGetValue(name, out type) || this.typeNames.TryGetValue(name, out type))
            {
                return type;
            }
            type = this.ParseTypeName(name.Trim());
            if (type == null)
            {
                throw new XStreamException("Unknown alias or type: '" + name + "'.");
            }
            this.typeNames[name] = type;
            return type;
        }

        private Type ParseTypeName(string name)
        {
            Type type;
            if (this.aliasToType.TryGetValue(name, out type))
            {
                return type;
            }
            if (name.EndsWith("]", StringComparison.Ordinal))
            {
                int open = FindOpeningBracket(name);
                if (open > 0)
                {
                    string prefix = name.Substring(0, open);
                    string inner = name.Substring(open + 1, name.Length - open - 2);
                    if (inner.Trim(',').Length == 0)
                    {
                        Type element = this.ParseTypeName(prefix);
                        if (element != null)
                        {
                            return inner.Length == 0 ? element.MakeArrayType() : element.MakeArrayType(inner.Length + 1);
                        }
                    }
                    else
                    {
                        type = this.ParseGenericType(prefix, inner);
                        if (type != null)
                        {
                            return type;
                        }
                    }
                }
            }
            return FindType(name);
        }

        private Type ParseGenericType(string definitionName, string argumentNames)
        {
            Type definition = FindType(definitionName);
            if (definition == null || !definition.IsGenericTypeDefinition)
            {
                return null;
            }
            List<Type> arguments = new List<Type>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i <= argumentNames.Length; i++)
            {
                char c = i < argumentNames.Length ? argumentNames[i] : ',';
                if (c == '[') depth++;
                else if (c == ']') depth--;
                else if (c == ',' && depth == 0)
                {
                    Type argument = this.ParseTypeName(argumentNames.Substring(start, i - start).Trim());
                    if (argument == null)
                    {
                        return null;
                    }
                    arguments.Add(argument);
                    start = i + 1;
                }
            }
            if (arguments.Count != definition.GetGenericArguments().Length)
            {
                return null;
            }
            try
            {
                return definition.MakeGenericType(arguments.ToArray());
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static int FindOpeningBracket(string name)
        {
            int depth = 0;
            for (int i = name.Length - 1; i >= 0; i--)
            {
                if (name[i] == ']') depth++;
                else if (name[i] == '[' && --depth == 0) return i;
            }
            return -1;
        }

        private static Type FindType(string name)
        {
            Type type = Type.GetType(name, false);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    type = assembly.GetType(name, false);
                }
                catch (ArgumentException)
                {
                    type = null;
                }
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        #endregion
    }
}
