// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Reflection;
using System.Xml;

namespace XStream.Core.Converters
{
    /// <summary>
    /// A null item: &lt;null/&gt;. (Null fields are not written at all.)
    /// </summary>
    internal sealed class NullConverter : IConverter
    {
        public void Register(IMarshalContext context)
        {
            // built in: the context's converter for a null type
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            writer.WriteStartElement("null");
            writer.WriteEndElement();
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            return null;
        }
    }
}
