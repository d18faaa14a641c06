/*
 * Reads and writes metadata list objects as XML through a marshal context. Register binds this
 * converter and its alias to one list type. ToXml pushes the list onto the context stack, writes a
 * start tag, and hands each item to the converter for that item's runtime type. FromXml either
 * returns an already stacked object named by a "ref" attribute, or builds a new list from (parent,
 * member name), stacks it, and then appends each element child.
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
    public class NotifierListConverter : ConditionalConverter, IConverter
    {


        #region IConverter Members

        public bool Match(Type type)
        {
            // True for an open generic type definition, which is a type equal to its own generic
            // definition (List<> but not List<int>), or for exactly the type given to the
            // constructor; subclasses of that type do not match.
            return (type.IsGenericType && (type.GetGenericTypeDefinition() == type)) || _type == type;
        }

        /// <summary>
        /// Virtual so that a subclass bound to another list type can register under its own alias.
        /// </summary>
        public virtual string DefaultAlias
        {
            get { return "meta-list"; }
        }

        /// <summary>
        /// The one list type this instance serves; it is used for registration and for the start
        /// and end tags.
        /// </summary>
        private Type _type;

        public NotifierListConverter(Type type)
        { 
			_type = type;
        }

        public void Register(IMarshalContext context)
        {

            context.RegisterConverter(_type, this);
            context.Alias(DefaultAlias, _type);
        }

        public void ToXml(object value, FieldInfo field, XmlWriter writer, IMarshalContext context)
        {

            IList list = (IList)value;
            // An empty list writes nothing, not even an empty element.
            if (list.Count == 0)
            {
                return ;
            }

            // The list goes on the stack before its items, as FromXml does when reading, so stack
            // positions used by "ref" attributes line up on both sides.
            context.Stack(list);
            context.WriteStartTag(_type, field, writer);
            foreach (object item in list)
            {
                // Items are not fields, so field is passed as null to the item converter.
                Type itemType = item == null ? null : item.GetType();
                IConverter itemConverter = context.GetConverter(itemType);
                itemConverter.ToXml(item, null, writer, context);
            }
            context.WriteEndTag(_type, field, writer);
        }

        public object FromXml(object parent, FieldInfo field, Type type, XmlNode  xml,
            IMarshalContext context)
        {
            // int.Parse throws on a non-numeric ref, and the "as" cast yields null if the stacked
            // object is not a list.
            if (xml.Attributes["ref"] != null)
            {
                int index = int.Parse(xml.Attributes["ref"].Value);
                return context.GetStackObject(index) as IList;
            }


            string memberName = field != null ? field.Name : null;
            // The list type needs a public constructor taking (parent, member name); memberName is
            // null when no field is given.
            INotifierList result = (INotifierList)(Activator.CreateInstance(type, parent, memberName));
			
            context.Stack(result);
            XmlNodeList childNodes = xml.ChildNodes;
            for (int i = 0; i < childNodes.Count; i++)
            {
                XmlNode childNode = childNodes[i];
			
                // Only element children become items; text, whitespace and comment nodes are
                // skipped.
                if (childNode is XmlElement)
                {
                    Type childType = null;
                    // GetConverter fills childType from the node, and the new list is passed in as
                    // the child's parent.
                    object childObject = context.GetConverter(childNode, ref childType).FromXml(result, null,
                        childType,
                        childNode, context);
                    ((IList)result).Add(childObject);
                }
            }
            return result;
        }
        #endregion
    }
}
