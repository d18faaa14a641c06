/*
 * A common base for entity business rules: the events that trigger a rule, when it runs, which
 * property it checks, and whether it is on. The RunAt, PropertyName and Enable setters raise a
 * change event with the old and new values only while NotifyEnabled is true. Otherwise they assign
 * the value silently, for example while loading. CalculationRuleInfo adds nothing beyond marking
 * calculation rules with ICalculationInfo.
 */
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// 实体业务规则基类
    /// <para>所有实体业务规则基类</para>
    /// </summary>
    public abstract class RuleInfo : AbstractMetadataObject, IRuleInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RuleInfo()
        {
            // The list is created once here, and Events has no setter, so callers change its
            // contents but never replace it.
            events = new NoKeyNotifierList<string>(this, "events");
        }

        /// <summary>
        /// 获取执行规则的事件名称
        /// </summary>
        [RuleEventsValidator]
        public NoKeyNotifierList<string> Events
        {
            get { return events; }
        }

        /// <summary>
        /// 获取或者设置在什么时机执行（在写回数据库之前或是之后执行）
        /// </summary>
        public RunAt RunAt
        {
            get { return runAt; }
            set 
            {
                if (NotifyEnabled)
                {
                    // The old value is read before assigning. There is no equality check, so
                    // setting the same value still raises an event. Enable and PropertyName work
                    // the same way.
                    RunAt prev = this.RunAt;
                    runAt = value;
                    OnPropertyChanged("RunAt", (object)prev, (object)value);
                }
                else
                {
                    runAt = value;
                }
            }
        }

        /// <summary>
        /// 获取或者设置验证的实体属性名称
        /// </summary>
        [RulePropertyNameValidator]
        public string PropertyName
        {
            get { return propertyName; }
            set
            {
                if (base.NotifyEnabled)
                {
                    string prev = this.PropertyName;
                    propertyName = value;
                    this.OnPropertyChanged("PropertyName", prev, value);
                }
                else
                {
                    propertyName = value;
                }
            }
        }

        /// <summary>
        /// 指定规则是否被启用
        /// </summary>
        public bool Enable
        {
            get { return enable; }
            set
            {
                if (NotifyEnabled)
                {
                    bool prev = this.Enable;
                    enable = value;
                    OnPropertyChanged("Enable", (object)prev, (object)value);
                }
                else
                {
                    enable = value;
                }
            }
        }

        private NoKeyNotifierList<string> events;

        private RunAt runAt;

        private string propertyName;

        /// <summary>
        /// New rules start enabled unless Enable is set to false.
        /// </summary>
        private bool enable = true;

    }

    /// <summary>
    /// 实体业务规则基类
    /// <para>所有计算业务规则基类</para>
    /// </summary>
    public abstract class CalculationRuleInfo : RuleInfo, ICalculationInfo
    {

    }



}
