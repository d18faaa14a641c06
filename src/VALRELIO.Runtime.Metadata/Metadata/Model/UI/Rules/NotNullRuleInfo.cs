/*
 * Not-null rule: it adds no data to ConstraintRuleInfo and only supplies a fixed label and a fixed
 * description, so every instance describes itself the same way.
 */
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 不为空规则元数据
    /// </summary>
    [XStreamAlias("uiNotNullRule")]
    public class NotNullRuleInfo : ConstraintRuleInfo, INotNullRuleInfo
    {
        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get { return "非空"; }
        }
        public override string ToString()
        {
            return "不能为空值";
        }
    }
}
