/*
 * Attribute that can be placed one or more times on a property, and that builds a
 * MetadataNameValueValidator using the maximum length passed to its constructor.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class MetadataNameValidatorAttribute : ValidatorAttribute
    {
        private Int32 _length;

        public MetadataNameValidatorAttribute(Int32 length)
        {
            _length = length;
        }
        /// <summary>
        /// Each call returns a new validator with the stored limit, and the target type is not
        /// used.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        { 
             return new MetadataNameValueValidator(_length);
        }
    }
}
