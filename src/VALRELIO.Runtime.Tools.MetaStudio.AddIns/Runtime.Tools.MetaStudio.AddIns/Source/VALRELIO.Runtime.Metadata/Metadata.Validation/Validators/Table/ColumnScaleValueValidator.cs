/*
 * Checks the scale of a Number column against that column's length.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ColumnScaleValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.ColumnScaleValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IDataColumnInfo column = currentTarget as IDataColumnInfo;
            // Only int values on columns whose DbType is Number are checked; every other case
            // passes silently.
            if (objectToValidate != null && objectToValidate is int && column != null && column.DbType == DbType.Number)
            {
                int scale = (int)objectToValidate;
                // The valid scale range is 0 to Length − 1. With Length 10, a scale of 9 passes,
                // while 10 or −1 logs a result.
                if (scale < 0 || scale >= column.Length)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}
