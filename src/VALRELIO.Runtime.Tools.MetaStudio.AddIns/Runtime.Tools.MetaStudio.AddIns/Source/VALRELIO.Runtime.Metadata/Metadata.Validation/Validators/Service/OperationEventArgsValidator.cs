/*
 * Checks that every key in an extend-data list attached to an operation event names an argument
 * declared on the matching event of the enclosing service. The event is looked up by name among
 * all events of the parent service descriptor. Each key that matches no argument name adds its own
 * validation result.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Service
{
    public class OperationEventArgsValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.EventOperationArgsValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // Both casts use `as`, so a value or target of another type becomes null here and the
            // method returns without logging.
            ExtendDataList extendList = objectToValidate as ExtendDataList;
            IOperationEventInfo operationEventInfo = currentTarget as IOperationEventInfo;
            if(extendList != null && operationEventInfo != null)
            {
                // FirstOrDefault takes the first event whose Name equals EventName; when no event
                // matches, the keys are not checked at all.
                IEventInfo eventInfo = operationEventInfo.GetParent<IServiceDescriptor>().GetAllEvents().FirstOrDefault(e => e.Name == operationEventInfo.EventName);
                if(eventInfo != null)
                {
                    bool contains;
                    foreach(ExtendDataItem item in extendList)
                    {
                        // Key and argument name are compared with exact string equality. Example:
                        // keys "a" and "b" against arguments "a" and "c" give one result, for "b".
                        contains = eventInfo.Arguments.Any(args=>args.Name == item.Key);
                        if(!contains)
                        {
                            this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                        }
                    }
                }
            }
        }
    }
}
