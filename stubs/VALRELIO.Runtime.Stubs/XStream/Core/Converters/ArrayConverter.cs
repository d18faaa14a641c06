// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace XStream.Core.Converters
{
    /// <summary>
    /// A one-dimensional array: one child element per item, named by the item's alias (&lt;null/&gt; for null).
    /// </summary>
    internal sealed class ArrayConverter : IConverter
    {
        public static bool CanConvert(Type type)
        {
            return type.IsArray && type.GetArrayRank() == 1;
        }

        public void Register(IMarshalContext context)
        {
            // built in: used for arrays when no registered converter takes them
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
            foreach (object item in (Array)value)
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
            List<XmlNode> items = new List<XmlNode>();
            for (XmlNode child = xml.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    items.Add(child);
                }
            }
            Array array = Array.CreateInstance(type.GetElementType(), items.Count);
            context.Stack(array);
            for (int i = 0; i < items.Count; i++)
            {
                Type itemType = null;
                IConverter converter = context.GetConverter(items[i], ref itemType);
                array.SetValue(converter.FromXml(array, null, itemType, items[i], context), i);
            }
            return array;
        }
    }
}
