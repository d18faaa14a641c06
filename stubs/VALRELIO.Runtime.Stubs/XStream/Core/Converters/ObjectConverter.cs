// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace XStream.Core.Converters
{
    /// <summary>
    /// Writes an object as one child element per instance field of its class hierarchy (element name = field name;
    /// null, delegate, [NonSerialized] and omitted fields are skipped) and reads it back by creating the object with its
    /// parameterless constructor (public or not) and setting the fields. A repeated object is written as ref="N".
    /// </summary>
    public class ObjectConverter : IConverter
    {
        private readonly ConcurrentDictionary<FieldInfo, Func<object, object>> getters = new ConcurrentDictionary<FieldInfo, Func<object, object>>();
        private readonly ConcurrentDictionary<FieldInfo, Action<object, object>> setters = new ConcurrentDictionary<FieldInfo, Action<object, object>>();

        public ObjectConverter()
        {
        }

        #region IConverter Members

        /// <summary>Registers this converter as the default one.</summary>
        public virtual void Register(IMarshalContext context)
        {
            context.RegisterConverter(typeof(object), this);
        }

        public virtual void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            if (value == null)
            {
                context.GetConverter((Type)null).ToXml(null, field, writer, context);
                return;
            }
            Type type = value.GetType();
            if (type.IsValueType)
            {
                context.WriteStartTag(type, field, writer);
            }
            else if (WriteReferenceOrStart(value, field, writer, context))
            {
                return;
            }
            MarshalContext marshalContext = context as MarshalContext;
            foreach (FieldEntry entry in GetFields(type, marshalContext))
            {
                object fieldValue = this.GetValue(entry.Field, value);
                if (fieldValue == null)
                {
                    continue;
                }
                IConverter converter = context.GetConverter(fieldValue.GetType());
                if (marshalContext != null && entry.Shadowed)
                {
                    marshalContext.DefinedInField = entry.Field;
                }
                converter.ToXml(fieldValue, entry.Field, writer, context);
                if (marshalContext != null)
                {
                    marshalContext.DefinedInField = null;
                }
            }
            context.WriteEndTag(type, field, writer);
        }

        /// <summary>
        /// Writes &lt;x ref="N"/&gt; and returns true when value was written before; else stacks it, writes its start tag
        /// and returns false.
        /// </summary>
        internal static bool WriteReferenceOrStart(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            Type type = value.GetType();
            int index = context.GetStackIndex(value);
            if (index >= 0)
            {
                context.WriteStartTag(type, field, writer);
                writer.WriteAttributeString("ref", index.ToString(CultureInfo.InvariantCulture));
                context.WriteEndTag(type, field, writer);
                return true;
            }
            context.Stack(value);
            context.WriteStartTag(type, field, writer);
            return false;
        }

        /// <summary>
        /// The object an element with a ref attribute refers to; false when the element has none.
        /// </summary>
        internal static bool TryReadReference(XmlNode xml, IMarshalContext context, out object value)
        {
            XmlAttribute refAttribute = xml.Attributes == null ? null : xml.Attributes["ref"];
            value = refAttribute == null ? null : context.GetStackObject(int.Parse(refAttribute.Value, CultureInfo.InvariantCulture));
            return refAttribute != null;
        }

        public virtual object FromXml(object parent, FieldInfo field, Type type, XmlNode xml, IMarshalContext context)
        {
            object referenced;
            if (TryReadReference(xml, context, out referenced))
            {
                return referenced;
            }
            if (type == null)
            {
                context.GetConverter(xml, ref type);
                if (type == null)
                {
                    return null;
                }
            }
            type = Nullable.GetUnderlyingType(type) ?? type;

            object result = CreateInstance(type);
            if (!type.IsValueType)
            {
                context.Stack(result);
            }
            MarshalContext marshalContext = context as MarshalContext;
            FieldEntry[] fields = GetFields(type, marshalContext);
            for (XmlNode child = xml.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                FieldEntry entry = FindField(fields, (XmlElement)child, marshalContext);
                if (entry == null)
                {
                    continue; // an element of no (or of an omitted) field
                }
                Type childType = entry.Field.FieldType;
                IConverter converter = context.GetConverter(child, ref childType);
                object childValue = converter.FromXml(result, entry.Field, childType, child, context);
                if (childValue == null && entry.Field.FieldType.IsValueType && Nullable.GetUnderlyingType(entry.Field.FieldType) == null)
                {
                    continue;
                }
                this.SetValue(entry.Field, result, childValue);
            }
            return result;
        }

        #endregion

        #region 字段访问

        /// <summary>The setter of field (object, value); called once per field and converter.</summary>
        protected virtual Action<object, object> GetSetValueMethod(FieldInfo field)
        {
            return (target, value) => field.SetValue(target, value);
        }

        /// <summary>The getter of field (object) → value; called once per field and converter.</summary>
        protected virtual Func<object, object> GetGetValueMethod(FieldInfo field)
        {
            return target => field.GetValue(target);
        }

        private object GetValue(FieldInfo field, object target)
        {
            if (field.DeclaringType.IsValueType)
            {
                return field.GetValue(target);
            }
            return this.getters.GetOrAdd(field, this.GetGetValueMethod)(target);
        }

        private void SetValue(FieldInfo field, object target, object value)
        {
            if (value != null && !(Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType).IsInstanceOfType(value))
            {
                throw new XStreamException(string.Format(CultureInfo.InvariantCulture, "Cannot set field {0}.{1} of type {2} to a value of type {3}.",
                    field.DeclaringType.FullName, field.Name, field.FieldType.FullName, value.GetType().FullName));
            }
            if (field.DeclaringType.IsValueType)
            {
                field.SetValue(target, value); // sets the field of the boxed value
                return;
            }
            this.setters.GetOrAdd(field, this.GetSetValueMethod)(target, value);
        }

        private static FieldEntry[] GetFields(Type type, MarshalContext context)
        {
            return context != null ? context.Registry.GetFields(type) : ConverterRegistry.ComputeFields(type, null, ConverterRegistry.DefaultFieldElementName);
        }

        private static FieldEntry FindField(FieldEntry[] fields, XmlElement element, MarshalContext context)
        {
            string definedIn = element.GetAttribute("defined-in");
            foreach (FieldEntry entry in fields)
            {
                if (entry.Name != element.LocalName)
                {
                    continue;
                }
                if (definedIn.Length == 0 ? !entry.Shadowed : entry.Shadowed && IsNamed(entry.Field.DeclaringType, definedIn, context))
                {
                    return entry;
                }
            }
            return null;
        }

        private static bool IsNamed(Type type, string name, MarshalContext context)
        {
            return context != null ? context.Registry.TypeName(type) == name : type.FullName == name;
        }

        /// <summary>A new object of type: by its parameterless constructor (public or not), else uninitialized.</summary>
        internal static object CreateInstance(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
            {
                throw new XStreamException("Cannot create an object of type " + type.FullName
                    + " (abstract, interface or open generic); the element needs a class attribute.");
            }
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (constructor == null)
            {
                return FormatterServices.GetUninitializedObject(type);
            }
            try
            {
                return constructor.Invoke(null);
            }
            catch (TargetInvocationException e)
            {
                throw new XStreamException("The constructor of " + type.FullName + " failed: " + e.InnerException.Message, e.InnerException);
            }
        }

        #endregion
    }
}
