/*
 * Describes lookup field mappings, serialized under the element names given by XStreamAlias.
 * LookupMappings owns a lazily created list of LookupMappingInfo entries, and each entry holds a
 * source, a target, a parameter type and a collection flag. lookupMappingInfo is also one of the
 * entry names the node processor factory registers for items under a value element.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI.EntityView
{
    [XStreamAlias("lookupMappings")]
    public class LookupMappings : ValueChangeNotifier
    {
        private NoKeyNotifierList<LookupMappingInfo> items;

        public NoKeyNotifierList<LookupMappingInfo> Items
        {
            get
            {
                // Created on first read with this object and the name "items", so the getter never
                // returns null.
                if (items == null)
                    items = new NoKeyNotifierList<LookupMappingInfo>(this, "items");
                return items;
            }
        }
    }

    [XStreamAlias("lookupMappingInfo")]
    public class LookupMappingInfo : AbstractMetadataObject
    {
        private String source;
        private String target;
        private ParameterType type;
        private Boolean isCollection;

        public String Source
        {
            get
            {
                return source;
            }
            // These setters only store the value; none of them raises a change notification.
            set
            {
                source = value;
            }
        }

        public String Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }

        public ParameterType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public Boolean IsCollection
        {
            get
            {
                return isCollection;
            }
            set
            {
                isCollection = value;
            }
        }
    }
}
