/*
 * Reads and writes exactly the Boolean type, registered under the alias "boolean". Output is
 * always lowercase "true" or "false". Input goes through Boolean.Parse, which accepts either case
 * and surrounding whitespace and throws FormatException for anything else, such as "1".
 */
using System;
using System.Reflection;
using System.Xml;
using VALRELIO.Runtime.Metadata;
using System.Xml.XPath;
using XStream.Core;

namespace VALRELIO.Runtime.Metadata.Converters
{
    public class XmlBooleanConverter : ConditionalConverter, IConverter
    {
        #region IConverter Members

        private static Type __type = typeof(Boolean);

        public bool Match(Type type)
        {
            // Exact type equality, so a nullable bool is not matched.
            return type == __type;
        }

        public void Register(IMarshalContext context)
        {
            context.RegisterConverter(__type, this);
            context.Alias("boolean", __type);
        }

        public Object FromXml(Object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            return Boolean.Parse(xml.InnerText);
        }

        public void ToXml(object value, FieldInfo field, XmlWriter xml, IMarshalContext context)
        {
            Boolean obj = (Boolean)value;

            context.WriteStartTag(__type, field, xml);
            // Spelled out because Boolean.ToString gives "True" and "False".
            xml.WriteString(obj ? "true" : "false");
            context.WriteEndTag(__type, field, xml);
        }
        #endregion
    }
}
