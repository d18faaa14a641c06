/*
 * Checks that each property name listed in a unique rule names a persistent property of the entity
 * owning the rule, logging one result per bad name; an attribute attaches the check to a property.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule
{
    /// <summary>
    /// 唯一性规则的每个属性都必须是所属实体的持久化属性
    /// </summary>
    public class UniquePropertyNamesValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.UniquePropertyNamesValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IRuleInfo ruleObject = currentTarget as IRuleInfo;
            IEnumerable<string> names = objectToValidate as IEnumerable<string>;
            // The entity is taken as the Owner of the rule's Owner, two steps up.
            IPersistentEntityInfo owner = ruleObject == null || ruleObject.Owner == null ? null : ruleObject.Owner.Owner as IPersistentEntityInfo;
            // A target that is not a rule, a value that is not a string sequence, or a rule
            // without such an entity ends the check with no result.
            if (owner == null || names == null)
            {
                return;
            }
            foreach (string name in names)
            {
                // A missing property (null) and a non-persistent property both fail, because "is"
                // yields false for null.
                if (!(owner[name] is IPersistentPropertyInfo))
                {
                    // Arguments are the bad name and the rule's display name, which has the form
                    // "Name(rule text)".
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, name, RuleValidatorUtils.FormarRuleName(ruleObject)), currentTarget, validationUri);
                }
            }
        }
    }

    /// <summary>
    /// 其实现类为<see cref="UniquePropertyNamesValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class UniquePropertyNamesValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Returns a new validator per call.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new UniquePropertyNamesValidator();
        }
    }
}
