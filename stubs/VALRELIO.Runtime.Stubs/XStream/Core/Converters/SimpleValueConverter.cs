// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace XStream.Core.Converters
{
    /// <summary>
    /// A value written as the text of its element: string, bool (true/false), char, the integral and floating types,
    /// decimal, DateTime and DateTimeOffset (round-trip format), TimeSpan, Guid, enums (by name), Type (by alias or
    /// name) and byte[] (base64). Culture invariant.
    /// </summary>
    internal sealed class SimpleValueConverter : IConverter
    {
        private const string XmlNamespace = "http://www.w3.org/XML/1998/namespace";

        public static bool CanConvert(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return (type.IsPrimitive && type != typeof(IntPtr) && type != typeof(UIntPtr)) || type.IsEnum
                || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(DateTimeOffset)
                || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]) || typeof(Type).IsAssignableFrom(type);
        }

        public void Register(IMarshalContext context)
        {
            // built in: used for the types above when no registered converter takes them
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            Type type = ConverterRegistry.NormalizeRuntimeType(value.GetType());
            string text = Format(value, context as MarshalContext);
            context.WriteStartTag(type, field, writer);
            if (text.Length > 0 && text.Trim().Length == 0)
            {
                // whitespace only: keep it when the document is read without whitespace
                writer.WriteAttributeString("xml", "space", XmlNamespace, "preserve");
            }
            writer.WriteString(text);
            context.WriteEndTag(type, field, writer);
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            string text = xml.InnerText;
            if (type == null || type == typeof(object))
            {
                return text;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                return Parse(type, text, context as MarshalContext);
            }
            catch (FormatException e)
            {
                throw new XStreamException("Element <" + xml.Name + ">: '" + text + "' is not a " + type.FullName + ".", e);
            }
            catch (OverflowException e)
            {
                throw new XStreamException("Element <" + xml.Name + ">: '" + text + "' is out of the range of " + type.FullName + ".", e);
            }
        }

        private static string Format(object value, MarshalContext context)
        {
            if (value is string) return (string)value;
            if (value is bool) return (bool)value ? "true" : "false";
            if (value is Enum || value is char) return value.ToString();
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is DateTime) return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            if (value is DateTimeOffset) return ((DateTimeOffset)value).ToString("o", CultureInfo.InvariantCulture);
            if (value is TimeSpan) return ((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture);
            if (value is Guid) return ((Guid)value).ToString("D");
            if (value is byte[]) return Convert.ToBase64String((byte[])value);
            if (value is Type) return context != null ? context.Registry.TypeName((Type)value) : ((Type)value).AssemblyQualifiedName;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(Type type, string text, MarshalContext context)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(char)) return text.Length > 0 ? text[0] : '\0';
            if (type == typeof(byte[])) return Convert.FromBase64String(text);
            text = text.Trim();
            if (type == typeof(bool)) return text == "1" || (text != "0" && bool.Parse(text));
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(DateTimeOffset)) return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(Guid)) return new Guid(text);
            if (typeof(Type).IsAssignableFrom(type))
            {
                return context != null ? context.Registry.ResolveTypeName(text) : Type.GetType(text, true);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
