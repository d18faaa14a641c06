/*
 * Reports a concrete entity that shares its parent's table when that parent neither allows
 * subclasses to use its table nor itself shares its own parent's table.
 */
using System.Linq;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 如果实体的复用父实体的数据表，则父实体要么能继承给子类，要么父实体的父实体本身就复用父实体的数据表
    /// </summary>
    public class SubEntityUseParentTableValidator : AbstractMetadataValidator
    {
        #region Overriden from AbstractMetadataValidator

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            var persistentEntityInfo = currentTarget as IPersistentEntityInfo;
            if (persistentEntityInfo != null)
            {
                // Only the direct parent is examined. Entities further up the chain are not
                // checked here, unlike the climb in PropertyNameAndPropertyDataTypeEqualValidator.
                if (!persistentEntityInfo.IsAbstracted &&
                    persistentEntityInfo.UseParentTable &&
                    !persistentEntityInfo.ParentEntity.AllowSubUseMyTable &&
                    !persistentEntityInfo.ParentEntity.UseParentTable)
                {
                    // The message takes no arguments; the entity is identified by the target and
                    // URI logged with it.
                    this.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, new string[] { }), currentTarget, validationUri);
                }
            }
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.SubEntityUseParentTableValueValidatorDefaultMessageTemplate;
            }
        }

        #endregion
    }
}
