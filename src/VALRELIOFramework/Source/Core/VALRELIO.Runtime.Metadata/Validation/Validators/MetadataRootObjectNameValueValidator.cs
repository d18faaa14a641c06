/*
 * Holds a root object type and builds its message from the default name template, with that type
 * filled in as one of the format arguments.
 */
using System.Globalization;

using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators
{
    public class MetadataRootObjectNameValueValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// The root object type given at construction, used only as format argument {3}.
        /// </summary>
        private Metadata.Model.RootObjectType _type;

        public MetadataRootObjectNameValueValidator(Metadata.Model.RootObjectType type)
        {
            _type = type;
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return Validation.ValidatorUtils.ValidatorsResources.MetadataRootObjectNameValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null)
            {
            }
        }

        protected override string GetMessage(object objectToValidate, ValidationURI validationUri, params string[] args)
        {
            // Format arguments in order: {0} the value, {1} the URI key, {2} the tag, {3} the root
            // object type name, {4} the URI caption. A null URI gives empty strings for {1} and
            // {4}.
            return string.Format(CultureInfo.CurrentCulture, base.MessageTemplate, objectToValidate, validationUri == null ? string.Empty : validationUri.Key, base.Tag, _type.ToString(),(validationUri==null)?string.Empty:validationUri.Caption);
        }
    }
}
