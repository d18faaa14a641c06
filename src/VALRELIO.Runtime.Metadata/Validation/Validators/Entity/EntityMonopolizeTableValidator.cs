/*
 * Reports when another persistent entity maps to the same table as the entity being validated, by
 * scanning the engine's Entity root objects; an attribute creates the validator for a property.
 */
using System;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 一张表只能由一个实体映射（使用父实体表的子实体除外）
    /// </summary>
    public class EntityMonopolizeTableValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.EntityMonopolizeTableValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string tableName = objectToValidate as string;
            IPersistentEntityInfo entity = currentTarget as IPersistentEntityInfo;
            // Entities that use their parent's table are exempt, as are empty table names,
            // non-entity targets and a missing engine.
            if (string.IsNullOrEmpty(tableName) || entity == null || entity.UseParentTable || this.Engine == null)
            {
                return;
            }
            // The callback never sets cancel, so each visited entity is checked and one result is
            // logged per conflicting entity.
            this.Engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) =>
            {
                IPersistentEntityInfo other = rootObject as IPersistentEntityInfo;
                // Both comparisons ignore case, so "ORDERS" and "orders" conflict; the entity
                // itself is skipped by matching full name, and entities using their parent's table
                // are ignored.
                if (other != null && !other.UseParentTable && !string.Equals(other.FullName, entity.FullName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(other.TableName, tableName, StringComparison.OrdinalIgnoreCase))
                {
                    // The message receives the table name and the conflicting entity's full name.
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, tableName, other.FullName), currentTarget, validationUri);
                }
            }, RootObjectType.Entity);
        }
    }

    /// <summary>
    /// 其实现类为<see cref="EntityMonopolizeTableValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class EntityMonopolizeTableValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Returns a new validator per call; AllowMultiple permits several on one property.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new EntityMonopolizeTableValidator();
        }
    }
}
