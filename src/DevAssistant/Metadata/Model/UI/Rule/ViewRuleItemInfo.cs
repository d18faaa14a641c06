/*
 * Models one member of a view rule, naming a target, a property on it, a value string and a
 * ViewRuleItemType kind. All four setters follow one pattern: capture the old value, assign, and
 * call OnPropertyChanged with the property name only while NotifyEnabled is true; otherwise they
 * assign with no call.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 表示视图规则成员信息。
    /// </summary>
    [XStreamAlias("viewRuleItemInfo")]
    public class ViewRuleItemInfo : AbstractMetadataObject, IViewRuleItemInfo
    {
        private string target;
        /// <summary>
        /// 获得或设置目标。
        /// </summary>
        public string Target
        {
            get { return target; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = target;
                    target = value;
                    OnPropertyChanged("Target", old, value);
                }
                else target = value;
            }
        }

        private string property;
        /// <summary>
        /// 获得或设置属性。
        /// </summary>
        public string Property
        {
            get { return property; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = property;
                    property = value;
                    OnPropertyChanged("Property", old, value);
                }
                else property = value;
            }
        }

        /// <summary>
        /// This field shares its name with the setter's implicit value parameter, so the accessors
        /// must qualify it as this.value.
        /// </summary>
        private string value;

        /// <summary>
        /// 获得或设置值。
        /// </summary>
        public string Value
        {
            get { return this.value; }
            set
            {
                if (NotifyEnabled)
                {
                    // Without this. the line would read the setter's parameter, and old would
                    // equal the new value.
                    var old = this.value;
                    this.value = value;
                    OnPropertyChanged("Value", old, value);
                }
                else this.value = value;
            }
        }

        /// <summary>
        /// Starts as the default of ViewRuleItemType until assigned.
        /// </summary>
        private ViewRuleItemType type;

        /// <summary>
        /// 获得或设置类型。
        /// </summary>
        public ViewRuleItemType Type
        {
            get { return type; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = type;
                    type = value;
                    OnPropertyChanged("Type",old, value);
                }
                else type = value;
            }
        }
    }
}
