/*
 * Describes a calculation rule driven by an expression string, together with the name of the
 * property it depends on. Both properties use the shared notifying setter pattern. ToString shows
 * the expression after a fixed label.
 */
using System;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 表达式计算元数据
    /// </summary>
    [XStreamAlias("uiExprCalcRule")]
    public class ExpressionCalculationRuleInfo : CalculationRuleInfo, IExpressionCalculationRuleInfo
    {
        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get
            {
                return "计算表达式";
            }
        }

        private string expression;

        /// <summary>
        /// 表达式内容
        /// </summary>
        public string Expression
        {
            get
            {
                return expression;
            }
            set
            {
                // Listeners receive the old and new expression even when the two are equal, since
                // no comparison is made.
                if (NotifyEnabled)
                {
                    String oldVal = Expression;
                    this.expression = value;
                    OnPropertyChanged("Expression", oldVal, value);
                }
                else
                {
                    this.expression = value;
                }
            }
        }

        /// <summary>
        /// Holds the property name as plain text; nothing here splits or checks it.
        /// </summary>
        private string dependency;
        /// <summary>
        /// 依赖的属性名称
        /// </summary>
        public string Dependency
        {
            get { return dependency; }
            set
            {
                if (NotifyEnabled)
                {
                    String oldVal = Dependency;
                    this.dependency = value;
                    OnPropertyChanged("Dependency", oldVal, value);
                }
                else
                {
                    this.dependency = value;
                }
            }
        }
        /// <summary>
        /// Reads the field, so a null expression leaves only the label.
        /// </summary>
        public override string ToString()
        {
            return "计算表达式:" + expression;
        }
    }
}
