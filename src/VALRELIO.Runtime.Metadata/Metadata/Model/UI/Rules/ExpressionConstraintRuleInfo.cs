/*
 * Describes a constraint checked by evaluating an expression string, with a dependency property
 * name and the actions to run when validation fails. It extends ConstraintRuleInfo, so it also has
 * the prompt and the alias. Every setter here raises OnPropertyChanged with the old and new values
 * only while notification is enabled.
 */
using System;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 表达式约束元数据
    /// </summary>
    [XStreamAlias("uiExprConstrRule")]
    public class ExpressionConstraintRuleInfo : ConstraintRuleInfo, IExpressionConstraintRuleInfo
    {
        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get
            {
                return "表达式约束";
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
        /// Kept as a single string; no code here splits it at the commas or checks the action
        /// names.
        /// </summary>
        private string actions;
        /// <summary>
        /// 当验证失败时执行的Action(多个Action以逗号分割)
        /// </summary>
        public string Actions
        {
            get
            {
                return actions;
            }
            set
            {
                // With notification off, the action list changes silently, so listeners miss
                // updates made in that state.
                if (NotifyEnabled)
                {
                    String oldVal = Actions;
                    this.actions = value;
                    OnPropertyChanged("Actions", oldVal, value);
                }
                else
                {
                    this.actions = value;
                }
            }
        }

        /// <summary>
        /// Uses the expression field directly; the dependency and actions are not part of the
        /// description.
        /// </summary>
        public override string ToString()
        {
            return "表达式约束:" + expression;
        }
    }
}
