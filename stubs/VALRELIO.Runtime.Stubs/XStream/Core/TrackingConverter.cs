// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace XStream.Core
{
    /// <summary>
    /// What the context hands out for a converter: around each call it tells the context which value the next start
    /// tag writes (for the class attribute) and, on reading, which element is being read (for the object stack).
    /// </summary>
    internal sealed class TrackingConverter : IConverter
    {
        private readonly IConverter inner;

        public TrackingConverter(IConverter inner)
        {
            this.inner = inner;
        }

        public IConverter Inner
        {
            get { return this.inner; }
        }

        public void Register(IMarshalContext context)
        {
            this.inner.Register(context);
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            MarshalContext marshalContext = context as MarshalContext;
            if (marshalContext == null)
            {
                this.inner.ToXml(value, field, writer, context);
                return;
            }
            KeyValuePair<FieldInfo, Type>? saved = marshalContext.PendingTag;
            marshalContext.PendingTag = new KeyValuePair<FieldInfo, Type>(field,
                value == null ? null : ConverterRegistry.NormalizeRuntimeType(value.GetType()));
            try
            {
                this.inner.ToXml(value, field, writer, context);
            }
            finally
            {
                marshalContext.PendingTag = saved;
            }
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            MarshalContext marshalContext = context as MarshalContext;
            if (marshalContext == null)
            {
                return this.inner.FromXml(parent, field, type, xml, context);
            }
            object result;
            marshalContext.EnterRead(xml);
            try
            {
                result = this.inner.FromXml(parent, field, type, xml, context);
            }
            finally
            {
                marshalContext.ExitRead();
            }
            if (xml.Attributes != null && xml.Attributes["ref"] == null)
            {
                // for converters that do not stack what they read
                marshalContext.RegisterRead(xml, result);
            }
            return result;
        }
    }
}
