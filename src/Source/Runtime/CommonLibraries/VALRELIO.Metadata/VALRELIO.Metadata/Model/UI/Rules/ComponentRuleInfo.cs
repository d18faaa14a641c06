/*
 * Describes a rule attached to a component: when it triggers, what type of rule it is, and its
 * content text. All three start at their type defaults, which is null for Content. Each setter
 * passes the old and new values to OnPropertyChanged only while NotifyEnabled is true; otherwise
 * it stores the value silently.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("compRule")]
    public class ComponentRuleInfo : AbstractMetadataObject, IComponentRuleInfo
    {
        private TriggerMode triggerMode;
        private RuleType type;
        private string content;


        public TriggerMode TriggerMode
        {
            get { return triggerMode; }
            set {
                if (NotifyEnabled)
                {
                    // The old value is read through the getter before assigning; the event is
                    // raised even when the value is unchanged, since no comparison is made.
                    TriggerMode oldVal = this.TriggerMode;
                    this.triggerMode = value;
                    OnPropertyChanged("TriggerMode", oldVal, value);
                }
                else {
                    this.triggerMode = value;
                }
            }
        }
        public RuleType Type
        {
            get { return type; }
            set {
                if (NotifyEnabled)
                {
                    RuleType oldValue = this.Type;
                    this.type = value;
                    OnPropertyChanged("Type", oldValue, value);
                }
                else {
                    this.type = value;
                }
            }
        }
        public string Content
        {
            get { return content; }
            set {

                if (NotifyEnabled)
                {
                    string oldValue = this.Content;
                    this.content = value;
                    OnPropertyChanged("Content", oldValue, value);
                }
                else {
                    this.content = value;
                }
            }
        }
    }
}
