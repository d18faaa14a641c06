/*
 * Checks that a property mapping's property name exists on the entity its related alias points to.
 * DoValidate builds the same alias-to-entity-name map from the parent query entity and its nested
 * joins, then resolves RelatedEntityAlias to an entity name. It loads that entity through Engine
 * and looks the name up among all its properties. A missing property and a property that is
 * neither persistent nor a query property each log a result under its own message template. If the
 * alias, entity name or entity cannot be resolved, nothing is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PropertyMappingPropertyNameValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new PropertyMappingPropertyNameValueValidator();
        }
    }

    public class PropertyMappingPropertyNameValueValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// Empty, because each failure below assigns its own MessageTemplate before building the
        /// message.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return string.Empty;
            }
        }

        private void CollectEntities(MetadataList<IJoinInfo> joins, Dictionary<string, string> entities)
        {
            foreach (var join in joins)
            {
                // Joins without an entity name are skipped, so their alias never resolves and the
                // name check below does not run for mappings that use it.
                if (!entities.ContainsKey(join.JoinAlias) && !string.IsNullOrEmpty(join.EntityName))
                {
                    entities.Add(join.JoinAlias, join.EntityName);
                }
                CollectEntities(join.SubJoins, entities);
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null && currentTarget is IOwnerAware)
            {
                var qEntityInfo = (currentTarget as IOwnerAware).GetParent<IQueryEntityInfo>();
                var propertyMapping = currentTarget as IQueryPropertyMapping;
                if (qEntityInfo != null && propertyMapping != null)
                {
                    Dictionary<string, string> entities = new Dictionary<string, string>();
                    if (!string.IsNullOrEmpty(qEntityInfo.EntityAlias))
                    {
                        entities.Add(qEntityInfo.EntityAlias, qEntityInfo.EntityName);
                    }
                    CollectEntities(qEntityInfo.Joins, entities);

                    string entityName = string.Empty;
                    if (!string.IsNullOrEmpty(propertyMapping.RelatedEntityAlias))
                    {
                        // On a miss, TryGetValue sets entityName to null, which the next check
                        // treats the same as an unset alias.
                        entities.TryGetValue(propertyMapping.RelatedEntityAlias, out entityName);
                    }
                    if (!string.IsNullOrEmpty(entityName))
                    {
                        IEntityInfo en = this.Engine.TryGetObject<IEntityInfo>(entityName);
                        if (en != null)
                        {
                            // Equals against the raw value is ordinal and case-sensitive, so
                            // "Name" does not match a property called "name".
                            IPropertyInfo property = en.GetAllProperties().FirstOrDefault(p => p.Name.Equals(objectToValidate));
                            if (property == null)
                            {
                                this.MessageTemplate = ValidatorsResources.PropertyMappingPropertyNameNotExistValueValidatorDefaultMessageTemplate;
                                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri,objectToValidate.ToString()), currentTarget, validationUri);
                                // Returns here so the type check below never sees a null property.
                                return;
                            }
                            if (!(property is IPersistentPropertyInfo) && !(property is IQueryPropertyInfo))
                            {
                                this.MessageTemplate = ValidatorsResources.PropertyMappingPropertyNameNotlegalValueValidatorDefaultMessageTemplate;
                                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri,objectToValidate.ToString()), currentTarget, validationUri);
                            }
                        }
                    }
                }
            }
        }
    }
}
