/*
 * Handles objects by delegating reading and writing to an ObjectConverter whose field accessors
 * are compiled IL rather than reflection calls. After reading, an object whose declared type is
 * IOwnerAware is linked to its parent when the parent is IOwnerAware too. The parent is recorded
 * as owner and the field name as member name.
 */
using System;
using System.Reflection;
using XStream.Core;
using XStream.Core.Converters;
using VALRELIO.Runtime.Metadata.Model;
using System.Xml;
using System.Reflection.Emit;

namespace VALRELIO.Runtime.Metadata.Converters
{
    public class MetadataObjectConverter:ConditionalConverter,IConverter
    {
        static MetadataObjectConverter()
        {
            _type = typeof(IOwnerAware);
        }

        private static Type _type;

        private IConverter converter;

        public MetadataObjectConverter()
        {
            converter = new BytecodeObjectConverter();
        }

        #region IConverter Members

        public bool Match(Type type)
        {
            return _type.IsAssignableFrom(type);
        }

        public void Register(IMarshalContext context)
        {
            // It is registered under typeof(object) rather than IOwnerAware, so the context holds
            // it for the root type, not only for owner-aware types.
            context.RegisterConverter(typeof(object), this);
        }

        public void ToXml(object value, System.Reflection.FieldInfo field, System.Xml.XmlWriter writer,
            IMarshalContext context)
        {
            converter.ToXml(value, field, writer, context);
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml,
            IMarshalContext context)
        {
            object obj = converter.FromXml(parent, field, type, xml, context);

            // The check uses the declared type passed in, not the runtime type of the object just
            // read.
            if (_type.IsAssignableFrom(type) && parent is IOwnerAware)
            {
                IOwnerAware result = (IOwnerAware)obj;
                result.Owner = (IOwnerAware)parent;
                if (field != null)
                {
                    // Without a field, MemberName keeps whatever value the object already had.
                    result.MemberName = field.Name;
                }
            }            
            return obj;
        }
        #endregion

        class BytecodeObjectConverter : ObjectConverter
        {

            /// <summary>
            /// Builds a setter delegate taking (target, value) that stores the value into the
            /// field. Value-type fields are unboxed with unbox.any, and reference-type fields are
            /// cast with castclass, which throws InvalidCastException for a value of the wrong
            /// type.
            /// </summary>
            protected override Action<object, object> GetSetValueMethod(FieldInfo objectField)
            {
                // Attaching the method to the declaring type with skipVisibility set to true lets
                // the IL read and write private fields.
                var method = new DynamicMethod("$_Get" + objectField.Name + "Value", typeof(void),
                                               new[] {typeof (object), typeof (object)}, objectField.DeclaringType,
                                               true);
                var iLGenerator = method.GetILGenerator();
                iLGenerator.Emit(OpCodes.Ldarg_0);
                iLGenerator.Emit(OpCodes.Ldarg_1);
                if (objectField.FieldType.IsValueType)
                {
                    iLGenerator.Emit(OpCodes.Unbox_Any, objectField.FieldType);
                }
                else
                {
                    iLGenerator.Emit(OpCodes.Castclass, objectField.FieldType);
                }

                iLGenerator.Emit(OpCodes.Stfld, objectField);
                iLGenerator.Emit(OpCodes.Ret);
                return
                    (Action<object, object>)
                    method.CreateDelegate(typeof (Action<object, object>));
            }

            /// <summary>
            /// Builds a getter delegate taking the target that loads the field and boxes value-type
            /// results, so every field comes back as object.
            /// </summary>
            protected override Func<object, object> GetGetValueMethod(FieldInfo objectField)
            {
                var method = new DynamicMethod("$_Set" + objectField.Name + "Value", typeof(object),
                                               new[] {typeof (object)}, objectField.DeclaringType,true);
                var iLGenerator = method.GetILGenerator();
                iLGenerator.Emit(OpCodes.Ldarg_0);
                iLGenerator.Emit(OpCodes.Ldfld,objectField);
                if (objectField.FieldType.IsValueType)
                {
                    iLGenerator.Emit(OpCodes.Box,objectField.FieldType);
                }
                else
                {
                    iLGenerator.Emit(OpCodes.Castclass, typeof(object));
                }
              
                iLGenerator.Emit(OpCodes.Ret);
                return
                    (Func<object, object>)
                    method.CreateDelegate(typeof (Func<object, object>));
            }
        }
    }
}
