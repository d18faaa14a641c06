/*
 * Converts a MultilingualField to and from XML, writing one child element per culture that has
 * non-empty text; the element is named by the culture, for example an "en-US" element holding that
 * culture's text. Register binds the converter to MultilingualField and lets the tag name
 * i18nTextMap stand for it, and Match also accepts subclasses. ToXml and FromXml use the context's
 * object stack: an instance already on the stack is written as a tag with a ref index. Reading
 * such a tag returns the stacked object instead of building a new one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using XStream.Core;
using VALRELIO.Runtime.Metadata.Model;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.Collections;

namespace VALRELIO.Runtime.Metadata.Converters
{
    public class MultilingualFieldConverter:ConditionalConverter,IConverter
    {
        static MultilingualFieldConverter()
        {
            _type = typeof(MultilingualField);
        }

        private static Type _type;

        #region IConverter Members

        public bool Match(Type type)
        {
			
            return _type.IsAssignableFrom(type);
        }

        public void Register(IMarshalContext context)
        {
            context.RegisterConverter(_type, this);
            context.Alias("i18nTextMap", typeof(MultilingualField));
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            MultilingualField multilingualField = (MultilingualField)value;
            // A non-negative index means this instance was already written in the same run, so
            // only a back-reference is emitted.
            int index = context.GetStackIndex(value);
            if (index >= 0)
            {
                context.WriteStartTag(_type, field, writer);
                writer.WriteAttributeString("ref", index.ToString());
                context.WriteEndTag(_type, field, writer);
                return;
            }

            // The field is stacked before its children are written, so any later occurrence of the
            // same instance gets this index.
            context.Stack(multilingualField);
            context.WriteStartTag(_type, field, writer);
            foreach (var kv in multilingualField.Values)
            {
                CultureInfo cultureInfo = kv.Key;
                string text = multilingualField.GetValue(cultureInfo);

                // Cultures whose text is null or empty are dropped, so reading the XML back yields
                // no entry for them.
                if (!String.IsNullOrEmpty(text))
                {
                    writer.WriteStartElement(cultureInfo.ToString());
                    writer.WriteString(text);
                    writer.WriteEndElement();
                }
            }
            context.WriteEndTag(_type, field, writer);

        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml,
            IMarshalContext context)
        {
            if (xml.Attributes["ref"] != null)
            {
                int index = int.Parse(xml.Attributes["ref"].Value);
                return context.GetStackObject(index) as MultilingualField;
            }
            MultilingualField result = new MultilingualField();
            XPathNavigator navigator = xml.CreateNavigator();
            if (navigator.MoveToFirstChild())
            {
                do
                {
                    string localName = navigator.Name;
                    // Each child element's name is taken as a culture name, and the element's text
                    // is stored under that culture.
                    CultureInfo culture = CultureInfo.GetCultureInfo(localName);
                    if (culture != null)
                    {
                        string text = navigator.Value;
                        result.SetValue(culture, text);
                    }
                } while (navigator.MoveToNext());
            }

            // Only an IOwnerAware parent becomes the owner; MemberName records the field the value
            // was read into, or null when there is no field.
            if (parent is IOwnerAware)
            {
                result.Owner = (IOwnerAware)parent;
                result.MemberName = field != null ? field.Name : null;
            }
            return result;
        }
        #endregion
    }
}
