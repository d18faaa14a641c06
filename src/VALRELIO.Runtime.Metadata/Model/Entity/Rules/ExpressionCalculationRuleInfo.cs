/*
 * A calculation rule that stores expression text and a dependency string. The dependency string is
 * checked by the dependency property names validator.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    [XStreamAlias("exprCalcRule")]
    public class ExpressionCalculationRuleInfo : CalculationRuleInfo, IExpressionCalculationRuleInfo
    {
        private string expression;
        public string Expression
        {
            get
            {
                return expression;
            }
            set
            {
                expression = value;
            }
        }

        private string dependency;
        [DependencyPropertyNamesValidator]
        public string Dependency
        {
            get
            {
                return dependency;
            }
            set
            {
                dependency = value;
            }
        }

        public override string ToString()
        {
            // The description is the expression text prefixed with a fixed label; a null
            // expression leaves only the label.
            return "计算表达式:" + expression;
        }
    }
}
