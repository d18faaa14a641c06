/*
 * Abstract base for constraint rules that adds a multilingual prompt to the rule data; the
 * protected constructor means only subclasses can be created.
 */
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// 约束性规则
    /// </summary>
    public abstract class ConstraintRuleInfo : RuleInfo, IConstraintRuleInfo 
    {
        private MultilingualField prompt;
        /// <summary>
        /// Plain get and set with no checks; the prompt stays null until assigned.
        /// </summary>
        public MultilingualField Prompt
        {
            set { prompt = value; }
            get { return prompt; }
        }
        protected ConstraintRuleInfo() { 
            
        }

    }
}
