/*
 * Describes one tab: the view it refers to, hidden and disabled flags, and a lazily built list of
 * component events; each setter stores the value and, while notification is on, reports the old
 * and new values under the property's name.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.TabView
{
    [XStreamAlias("tab")]
    public class TabInfo : AbstractMetadataObject, ITabInfo
    {
        private MetadataList<IComponentEventInfo> events;
        public MetadataList<IComponentEventInfo> Events
        {
            get
            {
                // Created on first access and owned by this tab under the member name "events".
                if (events == null)
                {
                    events = new MetadataList<IComponentEventInfo>(this, "events");
                }
                return events;
            }
        }

        public TabInfo()
            : base()
        {
        }

        string viewRef;
        public string ViewRef
        {
             get { return viewRef; }
             set 
             {
                 // No equality check comes before the event, so assigning the same value still
                 // reports a change while notification is on.
                 if (NotifyEnabled)
                 {
                     string old = ViewRef;
                     viewRef = value;
                     OnPropertyChanged("ViewRef", old, value);
                 }
                 else viewRef = value;
            }
        }

        bool hidden;
        public bool Hidden
        {
            get { return hidden; }
            set
            {
                // Both boolean flags start false until a setter assigns them.
                if (NotifyEnabled)
                {
                    bool old = Hidden;
                    hidden = value;
                    OnPropertyChanged("Hidden", old, value);
                }
                else hidden = value;
            }
        }
        bool disabled;
        public bool Disabled
        {
            get { return disabled; }
            set 
            {
                if (NotifyEnabled)
                {
                    bool old = Disabled;
                    disabled = value;
                    OnPropertyChanged("Disabled", old, value);
                }
                else disabled = value;
            }
        }
    }
}
