/*
 * Rejects an entity whose name is a keyword, using the keyword test and message template inherited
 * from the property-name validator.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;


namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 实体名称校验器：
    /// 实体名称不能是NHibernate关键字
    /// </summary>
    public class EntityNameNhibernateKeywordValidator : PropertyNameNhibernateKeywordValidator
    {
        #region Overriden from AbstractMetadataValidator

        protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
        {
            // The name is taken from the target object rather than from the value being validated.
            // It is also passed as the only message argument.
            IMetadataObject metadataObject = currentTarget as IMetadataObject;
            if (true == IsKey(metadataObject.Name))
            {
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, new string[] { metadataObject.Name }), currentTarget, validationUri);
            }
        }

        #endregion
    }
}
