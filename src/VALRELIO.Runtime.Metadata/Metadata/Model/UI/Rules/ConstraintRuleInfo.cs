/*
 * Base for rules that validate a value; it adds a multilingual prompt and a multilingual property
 * alias to DataRuleInfo. Both getters create an empty field on demand, so reads never return null,
 * even after null is assigned.
 */
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 约束规则元数据
    /// </summary>
    public abstract class ConstraintRuleInfo : DataRuleInfo,IConstraintRuleInfo
    {
        private MultilingualField prompt;
        /// <summary>
        /// 当验证失败时呈现的提示信息
        /// </summary>
        public MultilingualField Prompt
        {
            get
            {
                if(prompt == null)
                {
                    prompt = new MultilingualField();
                }
                return prompt;
            }
            // The setter bypasses OnPropertyChanged, so replacing the whole prompt is not reported
            // to listeners.
            set { prompt = value; }
        }

        /// <summary>
        /// This field carries XStreamOmitField, which the prompt field does not.
        /// </summary>
        [XStreamOmitField]
        private MultilingualField propertyAlias;
        /// <summary>
        /// 验证时对属性的描述， 如果没有设置该值，则使用PropertyName显示
        /// </summary>
        public MultilingualField PropertyAlias
        {
            get
            {
                if (propertyAlias == null)
                {
                    propertyAlias = new MultilingualField();
                }
                return propertyAlias;
            }
            set { propertyAlias = value; }
        }
    }
}
