/*
 * Checks a link property whose relation is abstract: each end of the relation whose entity is not
 * abstract logs an error with a template specific to that end; a class-level attribute creates the
 * validator.
 */
using System;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 关联属性引用抽象关系时，关系两端的实体必须是抽象实体
    /// </summary>
    public class LinkPropertyAbstractRelationConstainAbstractEntityValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// DefaultMessageTemplate returns this field, and DoValidate sets it right before each log
        /// call to the source-end or destination-end template.
        /// </summary>
        private string messageTemplate;

        protected override string DefaultMessageTemplate
        {
            get { return this.messageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            ILinkPropertyInfo linkProperty = objectToValidate as ILinkPropertyInfo;
            // The relation is looked up by name through the engine; a value that is not a link
            // property, a missing relation or a non-abstract relation ends the check.
            IRelationInfo relation = linkProperty == null ? null : this.Engine.TryGetObject<IRelationInfo>(linkProperty.RelationName);
            if (relation == null || !relation.IsAbstracted)
            {
                return;
            }
            // An end with no entity is skipped, and both ends can fail, logging two results.
            if (relation.SourceEntity != null && !relation.SourceEntity.IsAbstracted)
            {
                this.messageTemplate = ValidatorsResources.LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorSourceEntityDefaultMessageTemplate;
                // Arguments are the relation's full name, then the offending entity's full name.
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, relation.FullName, relation.SourceEntity.FullName), currentTarget, validationUri);
            }
            if (relation.DestinationEntity != null && !relation.DestinationEntity.IsAbstracted)
            {
                this.messageTemplate = ValidatorsResources.LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorDestinationEntityDefaultMessageTemplate;
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, relation.FullName, relation.DestinationEntity.FullName), currentTarget, validationUri);
            }
        }
    }

    /// <summary>
    /// 其实现类为<see cref="LinkPropertyAbstractRelationConstainAbstractEntityValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class LinkPropertyAbstractRelationConstainAbstractEntityValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Targets classes, is inherited, allows one per class, and returns a new validator per
        /// call.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LinkPropertyAbstractRelationConstainAbstractEntityValidator();
        }
    }
}
