/*
 * Checks that a relation's destination property name refers to a link property on the destination
 * entity. DoValidate loads DestinationEntityName as a persistent entity through Engine. When that
 * entity is found, the value must be a key of its Properties and the property must be an
 * ILinkPropertyInfo; either failure logs one result with the same message.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Relation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class DestinationPropertyNameValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DestinationPropertyNameValueValidator();
        }
    }

    public class DestinationPropertyNameValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.DestinationPropertyNameValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IRelationInfo relation = currentTarget as IRelationInfo;
            if (objectToValidate != null && relation != null)
            {
                string entityName = relation.DestinationEntityName;
                IPersistentEntityInfo entity = this.Engine.TryGetObject<IPersistentEntityInfo>(entityName);
                // An entity that cannot be loaded as a persistent entity produces no result.
                if (entity != null)
                {
                    // Tested first so the indexer below only reads a key known to be present. The
                    // return keeps a missing name from being logged twice.
                    if (!entity.Properties.ContainsKey(objectToValidate.ToString()))
                    {
                        LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri),currentTarget,validationUri);
                        return;
                    }
                    IPropertyInfo property = entity.Properties[objectToValidate.ToString()];
                    // A property that exists but is not a link property fails here, and so does a
                    // null entry.
                    var result = property != null && property is ILinkPropertyInfo;
                    if (!result)
                    {
                        LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri),currentTarget,validationUri);
                    }
                }
            }
        }
    }
}
