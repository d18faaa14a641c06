/*
 * Checks that a key property name names a property of the entity found by walking up from the
 * validated object.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 实体主键的属性必须是实体（含父实体）的属性<see cref="ValidatorsResources.EntityKeyExistValueValidatorDefaultMessageTemplate"/>
    /// </summary>
    public class EntityKeyExistValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.EntityKeyExistValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string propertyName = objectToValidate as string;
            // currentTarget counts itself if it is an entity; otherwise its owners are searched.
            IEntityInfo entity = MetadataUtils.GetParent<IEntityInfo>(currentTarget as IOwnerAware);
            // Empty names, non-string values and targets with no enclosing entity pass without a
            // result.
            if (!string.IsNullOrEmpty(propertyName) && entity != null && entity[propertyName] == null)
            {
                // The property name is the argument of the message template.
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, propertyName), currentTarget, validationUri);
            }
        }
    }
}
