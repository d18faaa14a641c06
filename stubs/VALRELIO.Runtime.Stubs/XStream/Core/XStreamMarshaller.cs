// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace XStream.Core
{
    /// <summary>
    /// Writes an object graph as XML and reads it back. The root element is named by the alias of the root object's
    /// type (else its full type name); an object's fields are its child elements (see ObjectConverter); registered
    /// converters write their own forms. A repeated object is written as &lt;x ref="N"/&gt;, N being its index in the
    /// document's object stack, so shared references and cycles survive. Configure first (converters, aliases, the
    /// omission rule), then use from any thread: each document has its own context.
    /// </summary>
    public class XStreamMarshaller
    {
        private readonly ConverterRegistry registry = new ConverterRegistry();
        private readonly MarshalContext registration;

        public XStreamMarshaller()
        {
            this.registration = new MarshalContext(this.registry);
        }

        #region 配置

        /// <summary>Fields for which this returns true are neither written nor read (e.g. [XStreamOmitField] fields).</summary>
        public Func<FieldInfo, bool> OmitFieldPredicate
        {
            get { return this.registry.OmitField; }
            set { this.registry.OmitField = value; }
        }

        /// <summary>Registers converter: calls its Register, which registers it for its types and adds its aliases.</summary>
        private void Register(IConverter converter)
        {
            if (converter == null) throw new ArgumentNullException("converter");
            converter.Register(this.registration);
        }

        /// <summary>Registers each converter in order (for the same type, the later one wins).</summary>
        public void Register(IEnumerable<IConverter> converters)
        {
            foreach (IConverter converter in converters)
            {
                this.Register(converter);
            }
        }

        /// <summary>Writes and reads the field fieldName declared by definedIn as an element named alias.</summary>
        public void AliasField(string alias, Type definedIn, string fieldName)
        {
            this.registry.AliasField(alias, definedIn, fieldName);
        }

        /// <summary>Adds each alias → type of aliases.</summary>
        public void Alias(IDictionary<string, Type> aliases)
        {
            foreach (KeyValuePair<string, Type> alias in aliases)
            {
                this.registry.Alias(alias.Key, alias.Value);
            }
        }

        #endregion

        #region 写

        /// <summary>The XML of value (indented, no declaration).</summary>
        private string ToXml(object value)
        {
            StringBuilder builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder, CreateSettings()))
            {
                this.ToXml(value, writer);
            }
            return builder.ToString();
        }

        /// <summary>Writes value as an element at the writer's position.</summary>
        private void ToXml(object value, XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            MarshalContext context = new MarshalContext(this.registry);
            using (CountingXmlWriter counting = new CountingXmlWriter(writer, context))
            {
                context.GetConverter(value == null ? null : value.GetType()).ToXml(value, null, counting, context);
                counting.Flush();
            }
        }

        /// <summary>value as an XmlDocument (for sinks that work on the document before it is saved).</summary>
        public XmlDocument ToXmlDocument(object value)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(this.ToXml(value));
            return document;
        }

        private static XmlWriterSettings CreateSettings()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.OmitXmlDeclaration = true;
            settings.Encoding = new UTF8Encoding(false);
            settings.CloseOutput = false;
            return settings;
        }

        #endregion

        #region 读

        /// <summary>Reads the object of an element, or of a document's root element.</summary>
        public object FromXml(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            XmlNode root = node is XmlDocument ? ((XmlDocument)node).DocumentElement : node;
            if (root == null || root.NodeType != XmlNodeType.Element)
            {
                throw new XStreamException("There is no element to read.");
            }
            MarshalContext context = new MarshalContext(this.registry);
            context.BeginRead(root);
            Type type = null;
            IConverter converter = context.GetConverter(root, ref type);
            return converter.FromXml(null, null, type, root, context);
        }

        #endregion
    }
}
