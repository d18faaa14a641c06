// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// Creates the validator of a type from the validator attributes on the type and on its public properties.
    /// </summary>
    public static class ValidationFactory
    {
        public static Validator CreateValidator(Type targetType)
        {
            return CreateValidator(targetType, String.Empty);
        }

        /// <summary>
        /// A new validator (validators keep state while they run, so none is shared). Only the default rule set exists.
        /// </summary>
        public static Validator CreateValidator(Type targetType, string ruleset)
        {
            Validator[] typeValidators = Attribute.GetCustomAttributes(targetType, typeof(ValidatorAttribute), true)
                .Cast<ValidatorAttribute>().Select(a => a.CreateValidator(targetType)).ToArray();

            var propertyValidators = new List<KeyValuePair<PropertyInfo, Validator[]>>();
            foreach (PropertyInfo property in MostDerivedProperties(targetType))
            {
                Validator[] validators = Attribute.GetCustomAttributes(property, typeof(ValidatorAttribute), true)
                    .Cast<ValidatorAttribute>().Select(a => a.CreateValidator(property.PropertyType)).ToArray();
                if (validators.Length > 0)
                {
                    propertyValidators.Add(new KeyValuePair<PropertyInfo, Validator[]>(property, validators));
                }
            }
            return new TypeValidator(typeValidators, propertyValidators);
        }

        /// <summary>
        /// The public instance properties, a property hidden by another of the same name ('new') left out.
        /// </summary>
        private static IEnumerable<PropertyInfo> MostDerivedProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.CanRead)
                .GroupBy(p => p.Name)
                .Select(g => g.OrderBy(p => Depth(p.DeclaringType)).Last());
        }

        private static int Depth(Type type)
        {
            int depth = 0;
            for (Type t = type; t != null; t = t.BaseType)
            {
                depth++;
            }
            return depth;
        }

        private sealed class TypeValidator : Validator
        {
            private readonly Validator[] typeValidators;
            private readonly List<KeyValuePair<PropertyInfo, Validator[]>> propertyValidators;

            public TypeValidator(Validator[] typeValidators, List<KeyValuePair<PropertyInfo, Validator[]>> propertyValidators)
                : base(null, null)
            {
                this.typeValidators = typeValidators;
                this.propertyValidators = propertyValidators;
            }

            protected override string DefaultMessageTemplate
            {
                get { return null; }
            }

            protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
            {
                if (objectToValidate == null)
                {
                    return;
                }
                foreach (Validator validator in this.typeValidators)
                {
                    validator.Run(objectToValidate, objectToValidate, validationUri, validationResults);
                }
                string path = validationUri.Key ?? String.Empty;
                foreach (var pair in this.propertyValidators)
                {
                    object value = pair.Key.GetValue(objectToValidate, null);
                    ValidationURI uri = new ValidationURI(path.EndsWith("/") ? path + pair.Key.Name : path + "/" + pair.Key.Name, pair.Key.Name);
                    foreach (Validator validator in pair.Value)
                    {
                        validator.Run(value, objectToValidate, uri, validationResults);
                    }
                }
            }
        }
    }
}
