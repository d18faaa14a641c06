/*
 * Base for all control rule metadata. It holds the target property name, the data source, whether
 * the rule applies to a referenced object and whether the rule is enabled. It requires each
 * subclass to supply a display name through RuleTypeName. Every setter follows one pattern: with
 * notification on, it reads the old value, stores the new one, then calls OnPropertyChanged with
 * both; otherwise it only stores.
 */
using System;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 用于控件(模型)的规则(约束)元数据
    /// </summary>
    public abstract class DataRuleInfo : AbstractMetadataObject,IDataRuleInfo
    {
        

        /// <summary>
        /// propertyName and dataSource start as null and isRef as false until they are set.
        /// </summary>
        private string propertyName;
        private string dataSource;
        private bool isRef;

        /// <summary>
        /// 控件属性
        /// </summary>
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                // The old value must be read before the assignment; reading it afterwards would
                // send listeners the new value twice.
                if (NotifyEnabled)
                {
                    String oldVal = PropertyName;
                    this.propertyName = value;
                    OnPropertyChanged("PropertyName", oldVal, value);
                }
                else
                {
                    this.propertyName = value;
                }
            }
        }

        /// <summary>
        /// 控件数据源
        /// </summary>
        public string DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String oldVal = DataSource;
                    this.dataSource = value;
                    OnPropertyChanged("DataSource", oldVal, value);
                }
                else
                {
                    this.dataSource = value;
                }
            }
        }

        /// <summary>
        /// 是否为引用对象规则
        /// </summary>
        public bool IsRef
        {
            get
            {
                return isRef;
            }
            set
            {
                if (NotifyEnabled)
                {
                    Boolean oldVal = IsRef;
                    this.isRef = value;
                    OnPropertyChanged("IsRef", oldVal, value);
                }
                else
                {
                    this.isRef = value;
                }
            }
        }

        /// <summary>
        /// A newly constructed rule is enabled unless Enabled is later set to false.
        /// </summary>
        private bool enabled=true;
        /// <summary>
        /// 约束规则是否开启
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                if (NotifyEnabled)
                {
                    Boolean oldVal = enabled;
                    this.enabled = value;
                    OnPropertyChanged("Enabled", oldVal, value);
                }
                else
                {
                    this.enabled = value;
                }
            }
        }

        /// <summary>
        /// 规则类型名称,用于前端显示
        /// </summary>
        public abstract string RuleTypeName { get; }
    }
}
