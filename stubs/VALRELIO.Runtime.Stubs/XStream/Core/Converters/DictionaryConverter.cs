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
    /// An IDictionary or IDictionary&lt;K,V&gt; that can be created without arguments: one &lt;entry&gt; per pair, holding the
    /// key's element and then the value's element (each named by its alias; &lt;null/&gt; for a null value). A field typed
    /// IDictionary&lt;K,V&gt; or IDictionary is read as a Dictionary&lt;K,V&gt; or Hashtable when it has no class attribute.
    /// </summary>
    internal sealed class DictionaryConverter : IConverter
    {
        public static bool CanConvert(Type type)
        {
            if (type.IsInterface)
            {
                return type == typeof(IDictionary) || (type.IsGenericType
                    && (type.GetGenericTypeDefinition() == typeof(IDictionary<,>) || type.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>)));
            }
            return (typeof(IDictionary).IsAssignableFrom(type) || GenericDictionaryInterface(type) != null) && !type.IsAbstract
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        public void Register(IMarshalContext context)
        {
            // built in: used for dictionaries when no registered converter takes them
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            if (ObjectConverter.WriteReferenceOrStart(value, field, writer, context))
            {
                return;
            }
            Type type = value.GetType();
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    WriteEntry(entry.Key, entry.Value, writer, context);
                }
            }
            else
            {
                Type pairType = typeof(KeyValuePair<,>).MakeGenericType(GenericDictionaryInterface(type).GetGenericArguments());
                PropertyInfo keyProperty = pairType.GetProperty("Key");
                PropertyInfo valueProperty = pairType.GetProperty("Value");
                foreach (object pair in (IEnumerable)value)
                {
                    WriteEntry(keyProperty.GetValue(pair, null), valueProperty.GetValue(pair, null), writer, context);
                }
            }
            context.WriteEndTag(type, field, writer);
        }

        private static void WriteEntry(object key, object value, XmlWriter writer, IMarshalContext context)
        {
            writer.WriteStartElement("entry");
            context.GetConverter(key.GetType()).ToXml(key, null, writer, context);
            context.GetConverter(value == null ? null : value.GetType()).ToXml(value, null, writer, context);
            writer.WriteEndElement();
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            object result;
            if (ObjectConverter.TryReadReference(xml, context, out result))
            {
                return result;
            }
            result = ObjectConverter.CreateInstance(ImplementationOf(type));
            context.Stack(result);

            IDictionary dictionary = result as IDictionary;
            PropertyInfo indexer = dictionary == null ? GenericDictionaryInterface(result.GetType()).GetProperty("Item") : null;
            for (XmlNode entry = xml.FirstChild; entry != null; entry = entry.NextSibling)
            {
                if (entry.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                object key = null;
                object value = null;
                int position = 0;
                for (XmlNode child = entry.FirstChild; child != null; child = child.NextSibling)
                {
                    if (child.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    Type childType = null;
                    object childValue = context.GetConverter(child, ref childType).FromXml(result, null, childType, child, context);
                    if (position++ == 0)
                    {
                        key = childValue;
                    }
                    else
                    {
                        value = childValue;
                    }
                }
                if (key == null)
                {
                    throw new XStreamException("An <entry> of <" + xml.Name + "> has no key.");
                }
                if (dictionary != null)
                {
                    dictionary[key] = value;
                }
                else
                {
                    indexer.SetValue(result, value, new[] { key });
                }
            }
            return result;
        }

        private static Type GenericDictionaryInterface(Type type)
        {
            if (type.IsInterface && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>))
            {
                return type;
            }
            foreach (Type face in type.GetInterfaces())
            {
                if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                {
                    return face;
                }
            }
            return null;
        }

        private static Type ImplementationOf(Type type)
        {
            if (!type.IsInterface)
            {
                return type;
            }
            return type.IsGenericType ? typeof(Dictionary<,>).MakeGenericType(type.GetGenericArguments()) : typeof(Hashtable);
        }
    }
}
