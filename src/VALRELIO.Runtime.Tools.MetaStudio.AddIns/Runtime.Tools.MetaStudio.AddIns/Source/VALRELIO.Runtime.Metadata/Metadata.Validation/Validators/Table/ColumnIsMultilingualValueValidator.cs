/*
 * Reports a column that is marked multilingual but whose database type is anything other than
 * NVarChar. The validated value is the column's DbType and the target is the column itself.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ColumnIsMultilingualValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.TableIColumnIsMultilingualValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // The `is` test passes only for a DbType value, so null or a value of another type is
            // ignored.
            if (objectToValidate != null && objectToValidate is DbType)
            {
                IDataColumnInfo column = currentTarget as IDataColumnInfo;
                DbType dbType = (DbType)objectToValidate;
                // Columns that are not multilingual pass whatever their type. A multilingual
                // VarChar column logs one result; a multilingual NVarChar column logs none.
                if (column != null
                    && column.IsMultilingual
                    && dbType != DbType.NVarChar)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}
