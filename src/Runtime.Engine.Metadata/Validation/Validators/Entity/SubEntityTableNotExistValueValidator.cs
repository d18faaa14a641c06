/*
 * Requires a concrete entity that shares its parent's table to give exactly the parent's table
 * name. Otherwise a message without arguments is recorded.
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
    /// 如果继承树上有未抽象的实体，则该实体必须定义数据表
    /// </summary>
    public class SubEntityTableNotExistValueValidator : AbstractMetadataValidator
    {
        #region Overriden from AbstractMetadataValidator

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            var persistentEntityInfo = currentTarget as IPersistentEntityInfo;
            if (persistentEntityInfo != null)
            {
                // Abstract entities and entities with their own table are not checked.
                if (!persistentEntityInfo.IsAbstracted && 
                    persistentEntityInfo.UseParentTable&&
                    !Equals(objectToValidate,persistentEntityInfo.ParentEntity.TableName))
                {
                    this.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, new string[] { }), currentTarget, validationUri);
                }
            }
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.SubEntityTableNotExistValidatorDefaultMessageTemplate;
            }
        }

        #endregion
    }
}
