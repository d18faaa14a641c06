/*
 * Reports a value that names no column of the data table enclosing the target metadata object. If
 * no table encloses the target, nothing is checked.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ColumnNameExistValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.TableColumnNameExistValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IMetadataObject metadata = currentTarget as IMetadataObject;
            if (objectToValidate != null 
                && metadata != null)
            {
                IDataTableInfo parentTable = MetadataUtils.GetParent<IDataTableInfo>(metadata);
                if (parentTable != null)
                {
                    // string.Equals(object) is case-sensitive and is true only for a string with
                    // the same characters. "ID" therefore does not match a column "Id", and a
                    // non-string value never matches, so it always logs.
                    bool contains = parentTable.Columns.Any(c => c.Name.Equals(objectToValidate));
                    if (!contains)
                    {
                        this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }
            }
        }
    }
}
