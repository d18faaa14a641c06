// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System.Xml;

namespace XStream.Core
{
    /// <summary>
    /// The writer that converters get: passes everything on and tells the context about every element that starts or
    /// ends (the object stack is indexed by element). Disposing it does not close the writer it wraps.
    /// </summary>
    internal sealed class CountingXmlWriter : XmlWriter
    {
        private readonly XmlWriter inner;
        private readonly MarshalContext context;

        public CountingXmlWriter(XmlWriter inner, MarshalContext context)
        {
            this.inner = inner;
            this.context = context;
        }

        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            this.context.OnElementStarted();
            this.inner.WriteStartElement(prefix, localName, ns);
        }

        public override WriteState WriteState { get { return this.inner.WriteState; } }
        public override XmlWriterSettings Settings { get { return this.inner.Settings; } }
        public override XmlSpace XmlSpace { get { return this.inner.XmlSpace; } }
        public override string XmlLang { get { return this.inner.XmlLang; } }
        public override void Flush() { this.inner.Flush(); }
        public override string LookupPrefix(string ns) { return this.inner.LookupPrefix(ns); }
        public override void WriteBase64(byte[] buffer, int index, int count) { this.inner.WriteBase64(buffer, index, count); }
        public override void WriteCData(string text) { this.inner.WriteCData(text); }
        public override void WriteCharEntity(char ch) { this.inner.WriteCharEntity(ch); }
        public override void WriteChars(char[] buffer, int index, int count) { this.inner.WriteChars(buffer, index, count); }
        public override void WriteComment(string text) { this.inner.WriteComment(text); }
        public override void WriteDocType(string name, string pubid, string sysid, string subset) { this.inner.WriteDocType(name, pubid, sysid, subset); }
        public override void WriteEndAttribute() { this.inner.WriteEndAttribute(); }
        public override void WriteEndDocument() { this.inner.WriteEndDocument(); }
        public override void WriteEndElement() { this.context.OnElementEnded(); this.inner.WriteEndElement(); }
        public override void WriteEntityRef(string name) { this.inner.WriteEntityRef(name); }
        public override void WriteFullEndElement() { this.context.OnElementEnded(); this.inner.WriteFullEndElement(); }
        public override void WriteProcessingInstruction(string name, string text) { this.inner.WriteProcessingInstruction(name, text); }
        public override void WriteRaw(char[] buffer, int index, int count) { this.inner.WriteRaw(buffer, index, count); }
        public override void WriteRaw(string data) { this.inner.WriteRaw(data); }
        public override void WriteStartAttribute(string prefix, string localName, string ns) { this.inner.WriteStartAttribute(prefix, localName, ns); }
        public override void WriteStartDocument() { this.inner.WriteStartDocument(); }
        public override void WriteStartDocument(bool standalone) { this.inner.WriteStartDocument(standalone); }
        public override void WriteString(string text) { this.inner.WriteString(text); }
        public override void WriteSurrogateCharEntity(char lowChar, char highChar) { this.inner.WriteSurrogateCharEntity(lowChar, highChar); }
        public override void WriteWhitespace(string ws) { this.inner.WriteWhitespace(ws); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.inner.WriteState != WriteState.Closed)
            {
                this.inner.Flush();
            }
            base.Dispose(disposing);
        }
    }
}
