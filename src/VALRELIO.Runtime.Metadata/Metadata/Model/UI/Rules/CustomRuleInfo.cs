/*
 * Describes a validation rule implemented by a named custom type, together with a list of extra
 * arguments owned by the rule. TypeName notifies on change like the other rule properties.
 * Arguments is read-only and created once in the constructor.
 */
using System;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 自定义规则的元数据
    /// </summary>
    [XStreamAlias("uiCustomRule")]
    public class CustomRuleInfo : ConstraintRuleInfo, ICustomRuleInfo
    {

        private string typeName;
        private ExtendDataList arguments;


        /// <summary>
        /// 获取或设置ValidatorType属性
        /// 类型名称
        /// </summary>
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String oldVal = TypeName;
                    this.typeName = value;
                    OnPropertyChanged("TypeName", oldVal, value);
                }
                else
                {
                    this.typeName = value;
                }
            }
        }
        /// <summary>
        /// 获取或设置arguments属性
        /// </summary>
        public ExtendDataList Arguments
        {
            get
            {
                return this.arguments;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CustomRuleInfo()
        {
            // The list is created here rather than lazily, with this rule as owner and "arguments"
            // as its name. Arguments is therefore never null, and callers change the list's
            // contents instead of replacing it.
            this.arguments = new ExtendDataList(this, "arguments");
        }

        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get { return "自定义"; }
        }

        /// <summary>
        /// A null TypeName yields empty quotes, because string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return "自定义函数'" + TypeName + "'实现验证";
        }
    }
}
