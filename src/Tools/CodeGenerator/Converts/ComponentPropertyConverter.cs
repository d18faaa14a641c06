/*
 * Serializes a ComponentPropertyInfo only when its value differs from its default, handing the
 * actual XML work to a plain ObjectConverter in both directions. A property left at its default
 * produces no XML at all.
 */
using System;
using System.Reflection;
using System.Xml;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Core;
using XStream.Core;
using XStream.Core.Converters;

namespace VALRELIO.Runtime.Metadata.Converters
{
    public class ComponentPropertyConverter : ConditionalConverter, IConverter
    {
        static ComponentPropertyConverter()
        {
            _type = typeof(ComponentPropertyInfo);
        }

        private static Type _type;

        public ComponentPropertyConverter()
        {
            converter = new ObjectConverter();
        }

        #region IConverter Members

        public bool Match(Type type)
        {
            return _type.IsAssignableFrom(type);
        }

        public void Register(IMarshalContext context)
        {
            context.RegisterConverter(_type, this);
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            ComponentPropertyInfo componentProperty = (ComponentPropertyInfo)value;
            // The reference check catches both values being null or the same instance, and Equals
            // catches equal boxed values. So Value 5 against DefaultValue 5 in separate boxes is
            // skipped, while a null Value against a non-null default is still written.
            if (componentProperty.Value != componentProperty.DefaultValue && (componentProperty.Value == null || !componentProperty.Value.Equals(componentProperty.DefaultValue)))
            {
                converter.ToXml(value, field, writer, context);
            }
        }

        private IConverter converter;

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml,
            IMarshalContext context)
        {
            // Reading needs no default check, because skipped properties simply have no element to
            // read.
            return converter.FromXml(parent, field, type, xml, context);
        }

        #endregion
    }
}
