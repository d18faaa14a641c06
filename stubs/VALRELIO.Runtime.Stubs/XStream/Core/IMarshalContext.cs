// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Reflection;
using System.Xml;

namespace XStream.Core
{
    /// <summary>
    /// The converters' view of the marshaller during registration and during one document.
    /// </summary>
    public interface IMarshalContext
    {
        /// <summary>
        /// Registers converter for type. typeof(object) sets the default converter (used for objects that no other
        /// converter takes); a generic type definition also covers its constructed types.
        /// </summary>
        void RegisterConverter(Type type, IConverter converter);

        /// <summary>Maps alias (an element or class name) to type, and names type by alias.</summary>
        void Alias(string alias, Type type);

        /// <summary>The converter for type; type may be null (a null value).</summary>
        IConverter GetConverter(Type type);

        /// <summary>
        /// The converter for the element node. type is set from the node's class attribute if it has one; otherwise,
        /// if type is null, from the element name (alias or type name). type stays null for &lt;null/&gt;.
        /// </summary>
        IConverter GetConverter(XmlNode node, ref Type type);

        /// <summary>The index of value in the document's object stack, or a negative number if not yet written.</summary>
        int GetStackIndex(object value);

        /// <summary>The object of the stack at index (the value of ref="index"), or null.</summary>
        object GetStackObject(int index);

        /// <summary>Puts value on the document's object stack (call it before writing/reading the value's children).</summary>
        void Stack(object value);

        /// <summary>Starts the element of a value: named field.Name if field is not null, else by the alias of type.</summary>
        void WriteStartTag(Type type, FieldInfo field, XmlWriter writer);

        /// <summary>Ends the element that WriteStartTag started.</summary>
        void WriteEndTag(Type type, FieldInfo field, XmlWriter writer);
    }
}
