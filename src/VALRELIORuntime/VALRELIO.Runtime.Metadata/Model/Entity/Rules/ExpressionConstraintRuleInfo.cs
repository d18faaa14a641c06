/*
 * Constraint rule that carries an expression and a dependency string as plain properties. Its
 * XStreamAlias attribute gives it the name "exprConstrRule" in serialized data, and ToString puts
 * a fixed label in front of the expression.
 */
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// 表达式约束
    /// </summary>
    [XStreamAlias("exprConstrRule")]
    public class ExpressionConstraintRuleInfo : ConstraintRuleInfo, IExpressionConstraintRuleInfo
    {
        private string expression;

        /// <summary>
        /// 表达式
        /// </summary>
        public string Expression
        {
            get { return expression; }
            set { expression = value; }
        }

        private string dependency;

        /// <summary>
        /// 依赖项
        /// </summary>
        [DependencyPropertyNamesValidator]
        public string Dependency
        {
            get { return dependency; }
            set { dependency = value; }
        }

        public override string ToString()
        {
            // A null expression concatenates as empty, so the result is then just the label.
            return "表达式约束:"+expression;
        }
    }
}
