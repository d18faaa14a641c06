/*
 * Event metadata, serialized as "event", with a name, an owned list of argument definitions and a
 * trigger type. The static helpers keep a boolean marker on an argument's extended data under the
 * key "__IsEntityOrIdMark". Setting true writes "true", setting false removes the key, and reading
 * treats a missing or unparsable entry as false, so the two helpers agree on every stored state.
 */
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Validation.Validators.Service;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Event
{
    /// <summary>
    /// 事件元数据绑定器
    /// </summary>
    [XStreamAlias("event")]
    public  class EventInfo : AbstractMetadataObject, IEventInfo
    {
        private EventTriggerType triggerType;
        private MetadataList<IArgumentInfo> arguments;

        public EventInfo()
        {
            // The list is created once here, with this object as owner and "arguments" as member
            // name. Arguments has no setter, so callers can change the contents but never replace
            // the list.
            arguments = new MetadataList<IArgumentInfo>(this, "arguments");
        }
         

        #region IEventInfo Members

        /// <summary>
        /// 事件名字
        /// </summary>
        [EventNameValidator]
        [StringLengthValidator(50)]
        [NotNullOrEmptyValidator]
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }
        
        /// <summary>
        /// 参数定义 
        /// </summary>
        public MetadataList<IArgumentInfo> Arguments
        {
            get
            { 
                return this.arguments; 
            }
        }

        /// <summary>
        /// 事件触发器类型
        /// </summary>
        /// <returns>时间触发器类型</returns>
        public EventTriggerType TriggerType
        {
            get
            {
                return triggerType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = TriggerType;
                    this.triggerType = value;
                    this.OnPropertyChanged("TriggerType", oldValue, value);
                }
                else
                {
                    this.triggerType = value;
                }
            }
        }
         
        #endregion

        public static bool IsEntityOrIdMark(IArgumentInfo arg)
        {
            if (arg.ExtData.HasExtendData("__IsEntityOrIdMark"))
            {
                string deal = arg.ExtData.GetValue("__IsEntityOrIdMark");
                bool result;
                // bool.TryParse accepts "true" or "false" in any letter case, so "True" yields
                // true, while a value such as "1" fails to parse and falls through to false.
                if (bool.TryParse(deal, out result))
                {
                    return result;
                }
            }
            return false;
        }

        public static void SetEntityOrIdMark(IArgumentInfo arg, bool isEntityOrIdMark)
        {
            if (isEntityOrIdMark)
            {
                arg.ExtData.SetValue("__IsEntityOrIdMark", "true");
            }
            else
            {
                // An absent key already reads as false, so clearing the marker removes the entry
                // instead of storing "false".
                if (arg.ExtData.HasExtendData("__IsEntityOrIdMark"))
                    arg.ExtData.RemoveByKey("__IsEntityOrIdMark");
            }
        }
    }
}
