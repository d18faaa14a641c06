/*
 * Reports a persistent or link property that maps to the F_ENTITY_TYPE column when its entity
 * shares a table with related entity types, either because it lets subclasses use its table or
 * because it uses its parent's table. The value being validated is the column name string, which
 * is compared case-insensitively.
 */
using System;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 多对一实体生成Table时,F_ENTITY_TYPE字段不可访问
    /// </summary>
    public class ManyEntityToTableFlagColumnValidator:AbstractMetadataValidator
    {
        #region Overrides of MetadataValidator

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IPersistentPropertyInfo persistentProperty = null;
            ILinkPropertyInfo linkProperty = null;
            // A persistent property wins over a link property when the target implements both,
            // because the else branch is never reached.
            if (currentTarget is IPersistentPropertyInfo)
            {
                persistentProperty = currentTarget as IPersistentPropertyInfo;
            }
            else if (currentTarget is ILinkPropertyInfo)
            {
                linkProperty = currentTarget as ILinkPropertyInfo;
            }

            // The owning entity comes from whichever property kind was matched.
            IPersistentEntityInfo currentEntity = persistentProperty == null ? linkProperty.Entity : persistentProperty.Entity;

            //都头忙多对一指向子类，子类使用主表但被禁止访问，则进行提示
            if (currentEntity.AllowSubUseMyTable || currentEntity.UseParentTable)
            {
                // The comparison ignores case, so "f_entity_type" is flagged as well.
                // objectToValidate must be a string for the cast to succeed.
                if (String.Compare("F_ENTITY_TYPE", (string)objectToValidate, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    LogValidationResult(validationResults, GetMessage(objectToValidate,validationUri), currentTarget, validationUri);
                }
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.ManyEntityToTableFlagColumnValidatorDefaultMessageTemplate; }
        }

        #endregion
    }
    /// <summary>
    /// 多对一实体生成Table时,F_ENTITY_TYPE字段不可访问
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class ManyEntityToTableFlagColumnValidatorAttribute : ValidatorAttribute
    {
        #region Overrides of ValidatorAttribute

        protected override Validator DoCreateValidator(Type targetType)
        {
            // Each use of the attribute builds a new validator instance.
            return new ManyEntityToTableFlagColumnValidator();
        }

        #endregion
    }
}
