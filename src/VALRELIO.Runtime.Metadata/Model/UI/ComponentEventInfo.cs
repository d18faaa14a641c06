/*
 * Holds a control event's parameter string, its handler name and an owned list of rule entries as
 * serializable metadata under the alias "compEvent". Each setter raises OnPropertyChanged with the
 * old and new value only while NotifyEnabled is true. The rules list is built on first read.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 代表控件事件信息。
    /// </summary>
    [XStreamAlias("compEvent")]
    public class ComponentEventInfo : AbstractMetadataObject, IComponentEventInfo
    {
        private string param;
        /// <summary>
        /// 获得或设置参数。
        /// </summary>
        public string Param
        {
            get { return param; }
            set
            {
                // The previous value is captured and a change is raised only when notifications
                // are on. Otherwise the field is simply overwritten and no listener sees the
                // change.
                if (NotifyEnabled)
                {
                    var old = Param;
                    param = value;
                    OnPropertyChanged("Param", old, value);
                }
                else
                {
                    param = value;
                }
            }
        }

        private string handler;
        /// <summary>
        /// 获得或设置处理器名称。
        /// </summary>
        public string Handler
        {
            get { return handler; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = Handler;
                    handler = value;
                    OnPropertyChanged("Handler", old, value);
                }
                else
                {
                    handler = value;
                }
            }
        }

        private MetadataList<IComponentRuleInfo> rules;
        /// <summary>
        /// 事件规则集合
        /// </summary>
        public MetadataList<IComponentRuleInfo> Rules
        {
            get
            {
                // Created lazily on first access, with this object as owner and the name "rules".
                // Reading Rules therefore never returns null, and repeated reads return the same
                // list.
                if (rules == null)
                    rules = new MetadataList<IComponentRuleInfo>(this, "rules");

                return rules;
            }
        }
    }
}
