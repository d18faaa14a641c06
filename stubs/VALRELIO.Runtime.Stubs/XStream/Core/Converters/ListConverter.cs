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
    /// A one-dimensional array or an IList (List&lt;T&gt;, ArrayList, ...) that can be created without arguments: one child
    /// element per item, named by the item's alias (&lt;null/&gt; for null). A field typed IList&lt;T&gt;, ICollection&lt;T&gt;,
    /// IEnumerable&lt;T&gt; and the like is read as a List&lt;T&gt; when its element has no class attribute.
    /// </summary>
    internal sealed class ListConverter : IConverter
    {
        private static readonly Type[] ListInterfaces =
        {
            typeof(IList<>), typeof(ICollection<>), typeof(IEnumerable<>), typeof(IReadOnlyList<>), typeof(IReadOnlyCollection<>)
        };

        public static bool CanConvert(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1;
            }
            if (type.IsInterface)
            {
                return type == typeof(IList) || type == typeof(ICollection) || type == typeof(IEnumerable)
                    || (type.IsGenericType && Array.IndexOf(ListInterfaces, type.GetGenericTypeDefinition()) >= 0);
            }
            return typeof(IList).IsAssignableFrom(type) && !type.IsAbstract
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        public void Register(IMarshalContext context)
        {
            // built in: used for arrays and lists when no registered converter takes them
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            if (ObjectConverter.WriteReferenceOrStart(value, field, writer, context))
            {
                return;
            }
            foreach (object item in (IList)value)
            {
                context.GetConverter(item == null ? null : item.GetType()).ToXml(item, null, writer, context);
            }
            context.WriteEndTag(value.GetType(), field, writer);
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            object referenced;
            if (ObjectConverter.TryReadReference(xml, context, out referenced))
            {
                return referenced;
            }
            List<XmlNode> items = new List<XmlNode>();
            for (XmlNode child = xml.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    items.Add(child);
                }
            }
            IList list = type.IsArray ? Array.CreateInstance(type.GetElementType(), items.Count) : (IList)ObjectConverter.CreateInstance(ImplementationOf(type));
            context.Stack(list);
            for (int i = 0; i < items.Count; i++)
            {
                Type itemType = null;
                object item = context.GetConverter(items[i], ref itemType).FromXml(list, null, itemType, items[i], context);
                if (type.IsArray)
                {
                    list[i] = item;
                }
                else
                {
                    list.Add(item);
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
