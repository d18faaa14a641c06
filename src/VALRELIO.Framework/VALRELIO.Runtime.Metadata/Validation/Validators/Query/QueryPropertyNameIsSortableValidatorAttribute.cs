/*
 * Rejects a sort entry that names a query property marked as not sortable. DoValidate finds the
 * property by name in the sort's parent query entity. It logs one result only when that property
 * is an IQueryPropertyInfo with IsSortable false.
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
    public class QueryPropertyNameIsSortableValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new QueryPropertyNameIsSortableValueValidator();
        }
    }

    public class QueryPropertyNameIsSortableValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.QueryPropertyNameIsSortableValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            var queryFilterInfo = currentTarget as ISortInfo;
            var queryPropertyName = objectToValidate as string;
            // Targets that are not ISortInfo are skipped, and so are null or empty names.
            if (queryFilterInfo != null && !string.IsNullOrEmpty(queryPropertyName))
            {
                var qEntityInfo = queryFilterInfo.GetParent<IQueryEntityInfo>();
                var property = qEntityInfo.Properties.FirstOrDefault(p => p.Name == queryPropertyName);
                // Names are compared ordinally, so "Price" and "price" differ. An unmatched name,
                // or a property that is not a query property, logs nothing here.
                if (property is IQueryPropertyInfo && !(property as IQueryPropertyInfo).IsSortable)
                {
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}
