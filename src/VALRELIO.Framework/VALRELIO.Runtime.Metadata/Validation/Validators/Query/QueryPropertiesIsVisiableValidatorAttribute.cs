/*
 * Requires a query entity's property list to contain at least one visible query property. When the
 * validated value is a MetadataList of IPropertyInfo, DoValidate logs one result unless some item
 * is an IQueryPropertyInfo with IsVisible set.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class QueryPropertiesIsVisiableValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new QueryPropertiesIsVisiableValueValidator();
        }
    }

    public class QueryPropertiesIsVisiableValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.QueryPropertiesIsCisiableValueValidatorValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            var properties = objectToValidate as MetadataList<IPropertyInfo>;
            // Any other value, null included, is not checked. An empty list has no visible
            // property and is logged, and so is a list whose items are all non-query properties.
            if (properties != null)
            {
                bool isExistVisiableProperty = properties.Any(p => p is IQueryPropertyInfo && (p as IQueryPropertyInfo).IsVisible);
                if (!isExistVisiableProperty)
                {
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}
