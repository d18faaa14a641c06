/*
 * Reports a foreign key master table name that does not resolve to a data table through
 * Engine.TryGetObject.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ForeignKeyMasterTableNameExistValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.ForeignKeyMasterTableNameExistValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null)
            {
                // A non-null value that is not a string becomes null here and is still handed to
                // the lookup.
                string referTableName = objectToValidate as string;
                IDataTableInfo masterTable = Engine.TryGetObject<IDataTableInfo>(referTableName);
                // A result is logged whenever the engine returns no IDataTableInfo under that
                // name. Beyond that, the found table is not inspected.
                if (masterTable == null)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}
