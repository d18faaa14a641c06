/*
 * Attribute that supplies a new EntityNameNhibernateKeywordValidator as a value validator and
 * ignores the target type it is given.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;


namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// EntityNameNhibernateKeywordValidator 属性
    /// </summary>
    public class EntityNameNhibernateKeywordValidatorAttribute : ValueValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new EntityNameNhibernateKeywordValidator();
        }
    }
}
