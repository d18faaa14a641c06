/*
 * Base for UI components, holding a component type plus lists of properties and events. The
 * property list is derived from the type: CompPropertyRegistry fills a new list on first read.
 * Later reads rebuild it when the registry's property count for that type has changed, carrying
 * values across by name. Changing Type with notification on discards the list, so the next read
 * builds one for the new type.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public abstract class BaseComponent : AbstractMetadataObject, IBaseComponent
    {

        private ComponentType type;

        public ComponentType Type
        {
            get
            {
                return type;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.type;
                    this.type = value;
                    if (this.properties != null)
                    {
                        this.properties.Clear();
                        this.properties = null;
                    }
                    OnPropertyChanged("Type", oldValue,
                        this.type);
                }
                else
                {
                    // With notification off, the existing property list is kept, so a list built
                    // for the previous type stays until its count differs from the registry's.
                    this.type = value;
                }
            }
        }

        protected MetadataList<IComponentPropertyInfo> properties;


        /// <summary>
        /// Returns the raw field with no lazy creation or registry check, so the result can be null
        /// and may be out of date.
        /// </summary>
        public MetadataList<IComponentPropertyInfo> InternalGetProperties()
        {
            return this.properties;
        }

        public virtual MetadataList<IComponentPropertyInfo> Properties
        {

            get
            {
                if (properties == null)
                {
                    properties = new MetadataList<IComponentPropertyInfo>(this,
                        "properties");
                    CompPropertyRegistry.InitProperty(properties,
                            type);

                }
                else
                {
                    var props = CompPropertyRegistry.GetProperties(this.type);
                    // Only counts are compared, so a list whose count matches the registry's is
                    // returned unchanged. Example: a stored list of 5 against a registry entry of
                    // 6 is rebuilt with 6 entries, and the 5 old values are copied where the names
                    // match.
                    if (props != null && properties.Count != props.Count) //说明组件的属性已经发生了变化
                    {
                        var newProperties = new MetadataList<IComponentPropertyInfo>(this,
                            "properties");
                        CompPropertyRegistry.InitProperty(newProperties,
                            type);//获取新的属性

                        //将原来的值赋给新的属性
                        newProperties.BeginPauseEvent();
                        // Events on the new list are paused while values are copied in, and are
                        // resumed in finally even if a copy throws.
                        try
                        {
                            using (var enumer = properties.GetEnumerator())
                            {
                                while (enumer.MoveNext())
                                {
                                    var oldProp = enumer.Current;
                                    var oldPropName = oldProp.Name;
                                    var equalProps = newProperties.Where(c => c.Name == oldPropName);
                                    // A value is copied only when exactly one new property has the
                                    // old name; a missing or duplicated name leaves the new
                                    // property with its initial value.
                                    if (equalProps.Count() == 1)
                                    {
                                        equalProps.Single().Value = oldProp.Value;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            newProperties.EndPauseEvent();
                        }
                        properties = newProperties;
                    }
                }


                return properties;
            }
        }

        /// <summary>
        /// Each call goes through Properties, so a lookup can trigger the lazy build or a rebuild.
        /// Returns null when no property has that name.
        /// </summary>
        public IComponentPropertyInfo GetProperty(string propertyName)
        {
            if (this.Properties.Contains(propertyName))
            {
                return this.Properties[propertyName];
            }
            else
            {
                return null;
            }
        }

        protected MetadataList<IComponentEventInfo> events;

        public MetadataList<IComponentEventInfo> Events
        {
            get
            {
                if (events == null)
                {
                    events = new MetadataList<IComponentEventInfo>(this,
                        "events");

                }

                return events;
            }
        }

        public IComponentEventInfo GetEvent(string eventName)
        {
            if (this.Events.Contains(eventName))
            {
                return this.Events[eventName];
            }
            else
            {
                return null;
            }
        }
    }
}
