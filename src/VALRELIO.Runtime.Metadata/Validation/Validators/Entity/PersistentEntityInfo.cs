/*
 * Defines validators for entity metadata, each paired with an attribute whose DoCreateValidator
 * returns a fresh instance on every call. The UseParentTable check reads two flags on the entity
 * that is being validated (currentTarget). The two column-suffix checks look for a column name
 * ending in "_K". They read that name from different places: the link check goes through the
 * property's Relation, while the persistent check uses the validated value itself. Failures are
 * reported through LogValidationResult, with message templates from ValidatorsResources.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 表映射属性如果配置了{PersistentEntity.useParentTable=true}则{PersistentEntity.tableName=“”}.
    /// </summary>
    public class UseParentTableOrAllowSubUseMyTableValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.UseParentTableOrAllowSubUseMyTableValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Reports an entity that has both UseParentTable and AllowSubUseMyTable set. Either flag
        /// alone, or neither, passes. Targets that are not IPersistentEntityInfo are skipped, and
        /// the validated value is not read.
        /// </summary>
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IPersistentEntityInfo p = currentTarget as IPersistentEntityInfo;
            if (p != null && p.UseParentTable && p.AllowSubUseMyTable)
            {
                this.LogValidationResult(validationResults,GetMessage(objectToValidate,validationUri), currentTarget,validationUri);
            }
        }
    }

    /// <summary>
    ///  <see cref="UseParentTableOrAllowSubUseMyTableValidator" />.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class UseParentTableOrAllowSubUseMyTableValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// targetType is not used; each call creates a separate validator.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new UseParentTableOrAllowSubUseMyTableValidator();
        }
    }

    /// <summary>
    /// <see cref="ParentPropertyColumnsValidator"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class ParentPropertyColumnsValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Returns a new ParentPropertyColumnsValidator on every call and ignores targetType.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new ParentPropertyColumnsValidator();
        }
    }

    /// <summary>
    /// 关系属性的列名映射不能使用后缀"_K"。
    /// </summary>
    public class LinkPropertyColumnNameSuffixValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// The column name comes from the link property's Relation, not from objectToValidate, so
        /// the outcome depends only on the target.
        /// </summary>
        protected override void DoValidate(
            object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {

            if (currentTarget != null && currentTarget is ILinkPropertyInfo)
            {
                // Any exception raised while reading Relation or ColumnName is caught and
                // discarded, for example when Relation is null, and the property then passes with
                // no result.
                try
                {
                    IRelationInfo relationInfo = ((ILinkPropertyInfo)(currentTarget)).Relation;
                    string columnName = relationInfo.ColumnName;
                    // EndsWith is case-sensitive here, so "ORDER_K" is reported but "order_k" is
                    // not; an empty or null column passes.
                    if (!string.IsNullOrEmpty(columnName) && columnName.EndsWith("_K"))
                    {
                        // The message arguments are, in order, the property name, the column name
                        // and the suffix "_K".
                        this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, new string[] { ((ILinkPropertyInfo)(currentTarget)).Name, relationInfo.ColumnName, "_K" }), currentTarget, validationUri);

                    }
                }
                catch { };
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.LinkPropertyColumnNameSuffixValidatorDefaultMessageTemplate; }
        }
    }

    /// <summary>
    /// <see cref="LinkPropertyColumnNameSuffixValidator"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class LinkPropertyColumnNameSuffixValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LinkPropertyColumnNameSuffixValidator();
        }
    }

    /// <summary>
    /// <see cref="PersistentPropertyColumnNameSuffixValidator"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PersistentPropertyColumnNameSuffixValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new PersistentPropertyColumnNameSuffixValidator();
        }
    }

    /// <summary>
    /// 持久化属性的列名映射不能使用后缀"_K"。
    /// </summary>
    public class PersistentPropertyColumnNameSuffixValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PersistentPropertyColumnNameSuffixValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Needs a persistent-property target. The name to check is the validated value itself, so
        /// "CODE_K" gives one result with arguments (property name, "CODE_K", "_K").
        /// </summary>
        protected override void DoValidate(
            object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IPersistentPropertyInfo p = currentTarget as IPersistentPropertyInfo;
            // A null value casts to null here and then fails the IsNullOrEmpty test, so no result
            // is logged.
            string columnName = (string)objectToValidate;
            if (p != null && !string.IsNullOrEmpty(columnName) && columnName.EndsWith("_K"))
            {
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, new string[] { p.Name, columnName, "_K" }), currentTarget, validationUri);
            }
        }

        /// <summary>
        /// Results from this validator are reported at Error level.
        /// </summary>
        public override ResultType Level
        {
            get { return ResultType.Error; }
        }
    }
}
