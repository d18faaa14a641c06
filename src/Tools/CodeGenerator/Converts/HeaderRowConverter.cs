/*
 * Writes a HeaderRowInfo list as a tag holding one child per item, each serialized by the
 * converter the context picks for the item's runtime type. It reads the list back by creating it
 * through a constructor that takes the parent, then adding each converted child in document order.
 * A list already on the context's stack is written as a ref index and read back as the stacked
 * object.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.UI;
using XStream.Core;
using XStream.Core.Converters;

namespace VALRELIO.Runtime.Metadata.Converters
{
    public class HeaderRowConverter : ConditionalConverter, IConverter
    {
        static HeaderRowConverter()
        {
            _type = typeof(HeaderRowInfo);
        }

        private static Type _type;

        public HeaderRowConverter()
        {

        }

        #region IConverter Members

        public bool Match(Type type)
        {
            return type.IsGenericType && (type.GetGenericTypeDefinition() == type);//判断表头是不是泛型
        }

        public void Register(IMarshalContext context)
        {
            context.RegisterConverter(_type, this);
            context.Alias("headerRow", _type);
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {
            IList list = (IList)value;
            // Returning before WriteStartTag means an empty list leaves no element at all.
            if (list.Count == 0)
            {
                return;
            }

            object[] objs = new object[list.Count];
            // Items are copied to an array first, and that array is what goes on the stack and
            // gets iterated.
            list.CopyTo(objs, 0);

            context.WriteStartTag(_type, field, writer);
            int index = context.GetStackIndex(value);
            if (index >= 0)
            {
                writer.WriteAttributeString("ref", index.ToString());
            }
            else
            {
                context.Stack(objs);
                foreach (object obj in objs)
                {
                    IConverter converter;
                    if (obj != null)
                    {
                        converter = context.GetConverter(obj.GetType());
                    }
                    else
                    {
                        // A null item still asks the context for a converter; when none is
                        // returned, the item is skipped and nothing marks its place.
                        converter = context.GetConverter(null);
                    }
                    if (converter != null)
                    {
                        converter.ToXml(obj, null, writer, context);
                    }
                }
            }
            context.WriteEndTag(_type, field, writer);
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode xml,
            IMarshalContext context)
        {
            if (xml.Attributes["ref"] != null)
            {
                int index = int.Parse(xml.Attributes["ref"].Value);
                return context.GetStackObject(index) as IList;
            }

            // The list type must have a public constructor that takes the parent object, or
            // Activator throws MissingMethodException.
            IList list = (IList)(Activator.CreateInstance(type, parent));

            // The list is stacked before its children are read, so ref attributes inside them can
            // resolve to it.
            context.Stack(list);
            //创建一个泛型（状态栏，表头，表体行）
            XmlNodeList childNodes = xml.ChildNodes;

            for (int i = 0; i < childNodes.Count; i++)
            {
                XmlNode childNode = childNodes[i];
                Type childType = null;
                // The context resolves both the converter and the target type from the child node
                // itself, because the items carry no field information.
                object childObject = context.GetConverter(childNode, ref childType).FromXml(null, null, childType, childNode, context);
                list.Add(childObject);

            }
            return list;
        }
        #endregion

    }


}
