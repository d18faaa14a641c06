/*
 * Checks that an operation event refers to an event its parent service declares. DoValidate takes
 * all of the service's events and logs one result when none has a Name equal to the value.
 */
using System.Linq;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model; 
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Service
{
    public class OperationEventValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.EventOperationValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IOperationEventInfo operationEvent = currentTarget as IOperationEventInfo;
            if (objectToValidate != null && operationEvent != null)
            {   
                IServiceDescriptor service = operationEvent.GetParent<IServiceDescriptor>();
                IEventInfo[] events = service.GetAllEvents();
                // A null event array skips the check instead of logging.
                if (events != null)
                {
                    // The value is read with "as string", so a non-string value becomes null and
                    // matches only an event whose Name is null. The comparison is ordinal and
                    // case-sensitive.
                    bool isContain = events.Any(op => op.Name == objectToValidate as string);
                    if (!isContain)
                    {
                        LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }
            }
        }
    }
}
