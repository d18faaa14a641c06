/*
 * Rejects a filter that names a query property marked as not filterable. DoValidate looks the name
 * up in the filter's parent query entity and logs only when the match is an IQueryPropertyInfo
 * whose IsFilterable is false.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    public class QueryPropertyNameIsFilterableValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.QueryPropertyNameIsFilterableValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            var queryFilterInfo = currentTarget as IFilterInfo;
            var queryPropertyName = objectToValidate as string;
            if (queryFilterInfo != null && !string.IsNullOrEmpty(queryPropertyName))
            {
                var qEntityInfo = queryFilterInfo.GetParent<IQueryEntityInfo>();
                var property = qEntityInfo.Properties.FirstOrDefault(p => p.Name == queryPropertyName);
                // A name that matches no property, or that matches a property which is not a query
                // property, logs nothing here.
                if (property is IQueryPropertyInfo && !(property as IQueryPropertyInfo).IsFilterable)
                {
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}
