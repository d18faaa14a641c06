/*
 * Converts a MultilingualDictionary to XML and back through the marshal context. When writing,
 * each entry becomes a "referValue" element holding a "key" element with the integer key as text,
 * followed by whatever the MultilingualField converter writes for the value. When reading, a "ref"
 * attribute returns an object already on the context's stack; otherwise each child element is
 * parsed back into a key and a field, and the new dictionary is linked to an IOwnerAware parent.
 */
using System;
using System.Reflection;
using System.Xml;
using XStream.Core;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Converters
{
    public class MultilingualDictionaryConverter : ConditionalConverter
    {
        /// <summary>
        /// This one type is used for matching, as the registration key and as the tag type.
        /// </summary>
        private static Type _type;

        static MultilingualDictionaryConverter()
        {
            _type = typeof(MultilingualDictionary);
        }

        public bool Match(Type type)
        {
            // IsAssignableFrom accepts MultilingualDictionary and any subclass of it.
            return _type.IsAssignableFrom(type);
        }

        public void Register(IMarshalContext context)
        {
            context.RegisterConverter(_type, this);
        }

        public void ToXml(object value, FieldInfo field, System.Xml.XmlWriter writer, IMarshalContext context)
        {
            MultilingualDictionary _value = (MultilingualDictionary)value;
            // Returning before WriteStartTag means an empty dictionary writes no element at all
            // for this field.
            if (_value.Keys.Length == 0) return;
            IConverter _converter = context.GetConverter(typeof(MultilingualField));

            context.WriteStartTag(_type, field, writer);

            foreach (var item in _value.Values)
            {
                writer.WriteStartElement("referValue");

                writer.WriteStartElement("key");
                writer.WriteString(item.Key.ToString());
                writer.WriteEndElement();

                // The field argument is null because the value element is nested inside referValue
                // and is not bound to a member.
                _converter.ToXml(item.Value, null, writer, context);

                writer.WriteEndElement();
            }
            context.WriteEndTag(_type, field, writer);
        }

        public object FromXml(object parent, FieldInfo field, Type type, System.Xml.XmlNode xml, IMarshalContext context)
        {
            if (xml.Attributes["ref"] != null)
            {
                // int.Parse throws if the ref value is not a number.
                int refid = int.Parse(xml.Attributes["ref"].Value);
                // The as cast yields null if the object on the stack is not a
                // MultilingualDictionary.
                return context.GetStackObject(refid) as MultilingualDictionary;
            }
            else
            {
                MultilingualDictionary retval = new MultilingualDictionary();
                int key = 0;
                XmlNodeList xmlList = xml.ChildNodes;
                for (int i = 0; i < xmlList.Count; i++)
                {
                    XmlNode item = xmlList[i];
                    // Reads the text node inside the key element, so
                    // <referValue><key>3</key>…</referValue> gives key 3; int.Parse throws on
                    // non-numeric text.
                    key = int.Parse(item.FirstChild.FirstChild.Value);
                    var value = context
                        .GetConverter(typeof(MultilingualField))
                        .FromXml(retval.Values, null, typeof(MultilingualField), item.LastChild, context);
                    retval.SetValue(key, (MultilingualField)value);
                }


                // The owner link and member name let the dictionary identify where it sits in its
                // parent; field.Name supplies the member name.
                if (parent is IOwnerAware)
                {
                    retval.Owner = parent as IOwnerAware;
                    retval.MemberName = field.Name;
                }

                return retval;
            }
        }
    }
}
