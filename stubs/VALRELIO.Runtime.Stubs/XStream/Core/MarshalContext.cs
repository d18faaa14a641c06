// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
// The state of one document. The object stack is indexed by element: an object's index is the position, in document
// order, of the element that holds it in full (the root element is 0, every element counts). So ref="N" means the same
// object on writing and on reading, whichever converters stack what.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace XStream.Core
{
    internal sealed class MarshalContext : IMarshalContext
    {
        private readonly ConverterRegistry registry;

        // writing: objects by element index; objects stacked whose element has not started yet
        private readonly Dictionary<object, int> written = new Dictionary<object, int>(ReferenceComparer.Instance);
        private readonly List<object> waiting = new List<object>();
        private int elementCount;

        // writing: what the next start tag of a field (or of an item, field null) holds, and whether it is shadowed
        private KeyValuePair<FieldInfo, Type>? pendingTag;
        private FieldInfo definedInField;

        // reading: element indexes, objects by element index, the elements being read
        private Dictionary<XmlNode, int> nodeIndexes;
        private readonly Dictionary<int, object> read = new Dictionary<int, object>();
        private readonly Stack<XmlNode> reading = new Stack<XmlNode>();

        public MarshalContext(ConverterRegistry registry)
        {
            this.registry = registry;
        }

        internal ConverterRegistry Registry
        {
            get { return this.registry; }
        }

        #region IMarshalContext

        public void RegisterConverter(Type type, IConverter converter)
        {
            this.registry.RegisterConverter(type, converter);
        }

        public void Alias(string alias, Type type)
        {
            this.registry.Alias(alias, type);
        }

        public IConverter GetConverter(Type type)
        {
            return this.registry.GetConverter(type);
        }

        public IConverter GetConverter(XmlNode node, ref Type type)
        {
            XmlAttribute classAttribute = node.Attributes == null ? null : node.Attributes["class"];
            if (classAttribute != null)
            {
                type = this.registry.ResolveTypeName(classAttribute.Value);
            }
            else if (type == null)
            {
                if (node.LocalName == "null")
                {
                    return this.registry.GetConverter(null);
                }
                type = this.registry.ResolveElementName(node.LocalName);
            }
            else if (type == typeof(object) && IsText(node))
            {
                // <field>text</field> for a field of type object, as written by hand
                type = typeof(string);
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            return this.registry.GetConverter(type);
        }

        public int GetStackIndex(object value)
        {
            if (value == null)
            {
                return -1;
            }
            int index;
            if (this.written.TryGetValue(value, out index))
            {
                return index;
            }
            foreach (object waitingValue in this.waiting)
            {
                if (ReferenceEquals(waitingValue, value))
                {
                    return this.elementCount;
                }
            }
            foreach (KeyValuePair<int, object> entry in this.read)
            {
                if (ReferenceEquals(entry.Value, value))
                {
                    return entry.Key;
                }
            }
            return -1;
        }

        public object GetStackObject(int index)
        {
            object value;
            if (this.read.TryGetValue(index, out value))
            {
                return value;
            }
            foreach (KeyValuePair<object, int> entry in this.written)
            {
                if (entry.Value == index)
                {
                    return entry.Key;
                }
            }
            return null;
        }

        public void Stack(object value)
        {
            if (value == null)
            {
                return;
            }
            if (this.reading.Count > 0)
            {
                this.RegisterRead(this.reading.Peek(), value);
            }
            else if (this.GetStackIndex(value) < 0)
            {
                // the value's element is the next one to start
                this.waiting.Add(value);
            }
        }

        public void WriteStartTag(Type type, FieldInfo field, XmlWriter writer)
        {
            Type runtimeType = type;
            if (this.pendingTag.HasValue && this.pendingTag.Value.Key == field)
            {
                runtimeType = this.pendingTag.Value.Value ?? type;
                this.pendingTag = null;
            }

            writer.WriteStartElement(field != null ? this.registry.FieldElementName(field) : this.registry.ElementName(type));

            if (field != null && field == this.definedInField)
            {
                writer.WriteAttributeString("defined-in", this.registry.TypeName(field.DeclaringType));
                this.definedInField = null;
            }
            Type declaredType = field != null ? field.FieldType : type;
            if (runtimeType != null && declaredType != null && runtimeType != declaredType && !runtimeType.IsGenericTypeDefinition
                && Nullable.GetUnderlyingType(declaredType) != runtimeType)
            {
                writer.WriteAttributeString("class", this.registry.TypeName(runtimeType));
            }
        }

        public void WriteEndTag(Type type, FieldInfo field, XmlWriter writer)
        {
            writer.WriteEndElement();
        }

        #endregion

        #region 内部记账

        /// <summary>The value that the next start tag of field (null: an item) writes; set around every converter call.</summary>
        internal KeyValuePair<FieldInfo, Type>? PendingTag
        {
            get { return this.pendingTag; }
            set { this.pendingTag = value; }
        }

        /// <summary>The field whose next start tag carries defined-in (a base class field whose name a subclass uses).</summary>
        internal FieldInfo DefinedInField
        {
            get { return this.definedInField; }
            set { this.definedInField = value; }
        }

        /// <summary>Called by the document's writer for every element that starts.</summary>
        internal void OnElementStarted()
        {
            foreach (object value in this.waiting)
            {
                if (!this.written.ContainsKey(value))
                {
                    this.written.Add(value, this.elementCount);
                }
            }
            this.waiting.Clear();
            this.elementCount++;
        }

        /// <summary>Called by the document's writer for every element that ends: a value stacked but not written is dropped.</summary>
        internal void OnElementEnded()
        {
            this.waiting.Clear();
        }

        /// <summary>Numbers the elements under root (root is 0) in document order before reading.</summary>
        internal void BeginRead(XmlNode root)
        {
            this.nodeIndexes = new Dictionary<XmlNode, int>();
            this.IndexElements(root);
        }

        private void IndexElements(XmlNode node)
        {
            this.nodeIndexes.Add(node, this.nodeIndexes.Count);
            for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    this.IndexElements(child);
                }
            }
        }

        internal void EnterRead(XmlNode node)
        {
            this.reading.Push(node);
        }

        internal void ExitRead()
        {
            this.reading.Pop();
        }

        /// <summary>Records value as the object of the element node (the first object recorded for it stays).</summary>
        internal void RegisterRead(XmlNode node, object value)
        {
            int index;
            if (value != null && node != null && this.nodeIndexes != null && this.nodeIndexes.TryGetValue(node, out index)
                && !this.read.ContainsKey(index))
            {
                this.read.Add(index, value);
            }
        }

        private static bool IsText(XmlNode node)
        {
            if (node.Attributes != null && node.Attributes["ref"] != null)
            {
                return false;
            }
            for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    return false;
                }
            }
            return node.InnerText.Length > 0;
        }

        #endregion
    }
}
