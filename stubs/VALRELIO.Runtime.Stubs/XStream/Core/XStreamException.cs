// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;

namespace XStream.Core
{
    /// <summary>
    /// A value or a document that the marshaller cannot write or read.
    /// </summary>
    [Serializable]
    public class XStreamException : Exception
    {
        public XStreamException(string message) : base(message) { }

        public XStreamException(string message, Exception innerException) : base(message, innerException) { }

        protected XStreamException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
