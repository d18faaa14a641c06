/*
 * A constraint rule that names its implementation by type name and carries an extendable argument
 * list. The list is created in the constructor and exposed without a setter.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    [XStreamAlias("customRule")]
    public class CustomRuleInfo : ConstraintRuleInfo, ICustomRuleInfo
    {
        private string typeName;
        private ExtendDataList arguments;
        public CustomRuleInfo() : base()
        {
            arguments = new ExtendDataList(this, "arguments");
        }

        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                // Setting the type name raises no change notification.
                typeName = value;
            }
        }

        public ExtendDataList Arguments
        {
            get
            {
                return arguments;
            }
        }

        public override string ToString()
        {
            // The display text is the type name followed by the word for rule. For example, a type
            // name of Foo gives "Foo规则", and a null name gives just "规则".
            return typeName + "规则";
        }
    }
}
