/*
 * Rejects an event name that another event of the same service already uses. DoValidate finds the
 * parent service descriptor and takes all its events. If any event other than the target itself
 * has that name, it logs one result, passing the name as the message argument. Empty names and
 * targets without a parent service pass.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Service
{
    public class EventNameValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.EventNameValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string name = objectToValidate as string;
            if(string.IsNullOrEmpty(name))
            {
                return;
            }
            IServiceDescriptor service = (currentTarget as IMetadataObject).GetParent<IServiceDescriptor>();
            if (service == null)
            {
                return;
            }

            IEventInfo[] events = service.GetAllEvents();
            bool isExist;
            // The target is excluded through Equals so that an event never clashes with itself.
            // Name matching is ordinal, so "Saved" clashes with "Saved" but not with "saved".
            isExist = events.Any(e => !e.Equals(currentTarget) && e.Name.Equals(objectToValidate));
            if (isExist)
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, objectToValidate as string), currentTarget, validationUri);
            }
        }
    }
}
