/*
 * Checks that the entity alias a property mapping names exists in its query entity. DoValidate
 * gathers the query entity's own alias and every join alias, recursing through sub-joins, into a
 * map from alias to entity name. It logs one result when the value is not among the map's keys.
 * Null values, targets that are not IOwnerAware, and owners without a parent query entity pass.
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

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PropertyMappingEntityAliasValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new PropertyMappingEntityAliasValueValidator();
        }
    }

    public class PropertyMappingEntityAliasValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.PropertyMappingEntityAliasValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null && currentTarget is IOwnerAware)
            {
                var qEntityInfo = (currentTarget as IOwnerAware).GetParent<IQueryEntityInfo>();
                if (qEntityInfo != null)
                {
                    Dictionary<string, string> entities = new Dictionary<string, string>();
                    // An empty root alias is left out, so it can never match.
                    if (!string.IsNullOrEmpty(qEntityInfo.EntityAlias))
                    {
                        entities.Add(qEntityInfo.EntityAlias, qEntityInfo.EntityName);
                    }
                    CollectEntities(qEntityInfo.Joins, entities);

                    // string.Equals(object) is ordinal and is true only for a string with the same
                    // characters. With root "a" and join "b" holding sub-join "c", the value "B"
                    // or "d" is logged.
                    bool isExist = entities.Keys.Any(str => str.Equals(objectToValidate));
                    if (!isExist)
                    {
                        LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }
            }
        }

        /// <summary>
        /// Walks joins depth first. When an alias repeats, the first entry keeps its entity name,
        /// and that includes the root alias added before this call.
        /// </summary>
        private void CollectEntities(MetadataList<IJoinInfo> joins, Dictionary<string,string> entities)
        {
            foreach (var join in joins)
            {
                if (!entities.ContainsKey(join.JoinAlias))
                {
                    entities.Add(join.JoinAlias, join.EntityName);
                }
                CollectEntities(join.SubJoins, entities);
            }
        }
    }
}
