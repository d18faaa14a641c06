/*
 * Flags operation arguments of entity type whose type name differs from the full name of the
 * persistent entity being validated. It walks every operation in the list and every argument of
 * each operation. One result is logged per mismatching argument, so a single operation can add
 * several.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Service
{
    public class ServiceArgsTypeValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.ServiceArgsTypeValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // Runs only when the value is an operation list and the target is a persistent entity;
            // any other pairing logs nothing.
            if(objectToValidate != null && objectToValidate is MetadataList<IOperationInfo> && currentTarget is IPersistentEntityInfo)
            {
                MetadataList<IOperationInfo> operations = objectToValidate as MetadataList<IOperationInfo>;
                MetadataList<IArgumentInfo> arguments;
                DataType dataType;
                foreach(IOperationInfo item in operations)
                {
                    arguments = item.Arguments;
                    foreach(IArgumentInfo arg in arguments)
                    {
                        dataType = arg.DataType;
                        // Arguments with no data type or a non-entity basic type are skipped. The
                        // names are compared with exact, case-sensitive string inequality.
                        if (dataType != null && dataType.BasicType == BasicDataType.Entity && dataType.FullTypeName != (currentTarget as IPersistentEntityInfo).FullName)
                        {
                            this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                        }
                    }
                }
            }
        }
    }
}
