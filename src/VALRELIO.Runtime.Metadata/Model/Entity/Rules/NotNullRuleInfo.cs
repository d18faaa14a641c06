/*
 * A constraint rule that requires a value, described by a fixed text meaning "cannot be empty".
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    [XStreamAlias("notNullRule")]
    public class NotNullRuleInfo : ConstraintRuleInfo, INotNullRuleInfo
    {
        public override string ToString()
        {
            return "不能为空值";
        }
    }
}
