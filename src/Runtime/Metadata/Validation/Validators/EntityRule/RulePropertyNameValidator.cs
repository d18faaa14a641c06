/*
 * Checks that the property name set on a rule names one of the persistent properties of the rule's
 * owning entity. The name comes from objectToValidate and the rule from currentTarget. Custom
 * rules and expression-constraint rules are skipped, as is any rule whose Owner.Owner is not a
 * persistent entity. A blank name, or a name with no match, logs one Error result.
 */
using System;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule
{
    /// <summary>
    /// 验证实体中规则属性名称是否合法
    /// </summary>
    class RulePropertyNameValidator : AbstractMetadataValidator
    {
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IRuleInfo ruleObject = currentTarget as IRuleInfo;
            if (ruleObject == null)
                return;
            // These two rule kinds return before any check, so even an empty property name on them
            // produces no result.
            if (ruleObject is ICustomRuleInfo || ruleObject is IExpressionConstraintRuleInfo)
                return;
            IPersistentEntityInfo owner = ruleObject.Owner.Owner as IPersistentEntityInfo;
            //这里不应该出现的
            if (owner == null)
                return;
            string propertyName = objectToValidate as string;
            string message = string.Empty;
            // A non-string value becomes null above and is reported here as an empty name.
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                message = string.Format("实体【{0}】的规则【{1}】的属性名称为空", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject));
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);

                return;
            }

            bool isExit = false;
            var properties =owner.GetAllPersistentProperties();
            // Matching is an exact, case-sensitive comparison against every persistent property of
            // the owner, with no check of the property's data type.
            foreach (var p in properties)
            {
                if (p.Name == propertyName)
                {
                    isExit = true;
                    break;
                }
            }   
            
            if(!isExit)
            {
                message = string.Format("实体【{0}】的规则【{1}】的属性名称【{2}】不存在",owner.FullName,RuleValidatorUtils.FormarRuleName(ruleObject),propertyName);
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
            }
        }

        /// <summary>
        /// 缺省消息模板
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.RulePropertyNameValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// 校验错误的严重级别
        /// </summary>
        public override ResultType Level
        {
            get
            {
                return ResultType.Error;
            }
        }
    }

    /// <summary>
    /// Attaches the rule-property-name check to a metadata property. Each creation returns a new
    /// validator and ignores targetType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class RulePropertyNameValidatorAttribute : ValidatorAttribute
    {
        protected override Runtime.Validation.Validator DoCreateValidator(Type targetType)
        {
            return new RulePropertyNameValidator();
        }
    }
}
