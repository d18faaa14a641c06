/*
 * Requires one-to-many relations to be bidirectional. The validator receives the relation type as
 * its value and logs one result when that type equals RelationType.OneToMany while the owning
 * relation's IsBidirectional is false. Other relation types, null values and non-relation targets
 * pass.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Relation
{
    public class OneToManyValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new OneToManyValueValidator();
        }
    }

    public class OneToManyValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.OneToManyIsBidirectionalNotTrueValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IRelationInfo relation= currentTarget as IRelationInfo;
            // Equals on the boxed value is true only for the same enum type and member.
            if (objectToValidate != null && relation != null && objectToValidate.Equals(RelationType.OneToMany) && !relation.IsBidirectional)
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri),currentTarget,validationUri);
            }
        }
    }
}
