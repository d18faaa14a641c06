// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace XStream.Core.Converters
{
    /// <summary>
    /// An IList (List&lt;T&gt;, ArrayList, ...) that can be created without arguments: one child element per item, named by
    /// the item's alias (&lt;null/&gt; for null). A field typed IList&lt;T&gt;, ICollection&lt;T&gt;, IEnumerable&lt;T&gt; and the like
    /// is read as a List&lt;T&gt; when its element has no class attribute.
    /// </summary>
    internal sealed class ListConverter : IConverter
    {
        private static readonly Type[] ListInterfaces =
        {
            typeof(IList<>), typeof(ICollection<>), typeof(IEnumerable<>), typeof(IReadOnlyList<>), typeof(IReadOnlyCollection<>)
        };

        public static bool CanConvert(Type type)
        {
            if (type.IsInterface)
            {
                return type == typeof(IList) || type == typeof(ICollection) || type == typeof(IEnumerable)
                    || (type.IsGenericType && Array.IndexOf(ListInterfaces, type.GetGenericTypeDefinition()) >= 0);
            }
            return typeof(IList).IsAssignableFrom(type) && !type.IsArray && !type.IsAbstract
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        public void Register(IMarshalContext context)
        {
            // built in: used for lists when no registered converter takes them
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            Type type = value.GetType();
            int index = context.GetStackIndex(value);
            if (index >= 0)
            {
                context.WriteStartTag(type, field, writer);
                writer.WriteAttributeString("ref", index.ToString(CultureInfo.InvariantCulture));
                context.WriteEndTag(type, field, writer);
                return;
            }
            context.Stack(value);
            context.WriteStartTag(type, field, writer);
            foreach (object item in (IList)value)
            {
                context.GetConverter(item == null ? null : item.GetType()).ToXml(item, null, writer, context);
            }
            context.WriteEndTag(type, field, writer);
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            XmlAttribute refAttribute = xml.Attributes["ref"];
            if (refAttribute != null)
            {
                return context.GetStackObject(int.Parse(refAttribute.Value, CultureInfo.InvariantCulture));
            }
            IList list = (IList)ObjectConverter.CreateInstance(ImplementationOf(type));
            context.Stack(list);
            for (XmlNode child = xml.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    Type itemType = null;
                    IConverter converter = context.GetConverter(child, ref itemType);
                    list.Add(converter.FromXml(list, null, itemType, child, context));
                }
            }
            return list;
        }

        private static Type ImplementationOf(Type type)
        {
            if (!type.IsInterface)
            {
                return type;
            }
            return type.IsGenericType ? typeof(List<>).MakeGenericType(type.GetGenericArguments()) : typeof(ArrayList);
        }
    }
}
