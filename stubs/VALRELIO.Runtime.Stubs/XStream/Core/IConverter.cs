// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Reflection;
using System.Xml;

namespace XStream.Core
{
    /// <summary>
    /// Writes a value as XML and reads it back.
    /// </summary>
    public interface IConverter
    {
        /// <summary>Registers the converter (and its aliases) with the context.</summary>
        void Register(IMarshalContext context);

        /// <summary>Writes value; field is the field that holds it, or null for a root or an item.</summary>
        void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context);

        /// <summary>Reads the element xml as a value of type; parent is the object (or list) it goes into.</summary>
        object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context);
    }
}
