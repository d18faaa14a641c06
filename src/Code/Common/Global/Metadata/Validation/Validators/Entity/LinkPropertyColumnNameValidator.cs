/*
 * Checks that the column name on a link property's relation exists in the table on the side that
 * the relation type points to. For one-to-one and one-to-many relations that is the destination
 * entity's table, and for many-to-one it is the source entity's table. A name that is not found is
 * logged with a message built from the resource template. Any exception raised during the lookup
 * is swallowed, so the check then reports nothing.
 */
using System;
using System.Globalization;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 关联属性字段名非法验证
    /// </summary>
    public class LinkPropertyColumnNameValidator : AbstractMetadataValidator
    {
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // Targets that are not link properties are ignored without a result.
            if (currentTarget != null && currentTarget is ILinkPropertyInfo)
            {
                // Every step below runs inside this try, so a null relation or a null column name
                // ends the check silently instead of failing validation.
                try
                {
                    IRelationInfo relation = (currentTarget as ILinkPropertyInfo).Relation;
                    // Stays null when the chosen side has no entity or table, or when the relation
                    // type is not one of the three handled cases; a null list skips the check.
                    MetadataList<IDataColumnInfo> columns = null;
                    switch (relation.RelationType)
                    {
                        case RelationType.OneToOne:
                        case RelationType.OneToMany:
                            if (relation.DestinationEntity != null && relation.DestinationEntity.Table != null)
                            {
                                columns = relation.DestinationEntity.Table.Columns;
                            }
                            break;
                        case RelationType.ManyToOne:
                            if (relation.SourceEntity != null && relation.SourceEntity.Table != null)
                            {
                                columns = relation.SourceEntity.Table.Columns;
                            }
                            break;
                        default:
                            columns = null;
                            break;
                    }

                    // An empty or null column name is not reported here, so only a name that is
                    // set but absent from the table counts as an error.
                    if (!string.IsNullOrEmpty(relation.ColumnName) && columns != null)
                    {
                        // string.Equals is ordinal and case-sensitive, so "Code" does not match a
                        // column named "CODE" and is reported as missing.
                        var exists = columns.Any(c => c.Name.Equals(relation.ColumnName));
                        if (!exists)
                        {
                            LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, relation.ColumnName), currentTarget, validationUri);
                        }
                    }
                }
                catch
                { }
            }
        }

        #region Overrides of AbstractMetadataValidator

        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.LinkPropertyColumnNotNullValidatorDefaultMessageTemplate; }
        }

        #endregion

        /// <summary>
        /// Format slots are {0} the validated object, {1} the URI key, {2} Tag and {3} the missing
        /// column name.
        /// </summary>
        private string GetMessage(object objectToValidate, string key, string columnName)
        {
            return string.Format(CultureInfo.CurrentCulture, MessageTemplate, objectToValidate, key, Tag, columnName);
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class LinkPropertyColumnNameValidatorAttribute : ValidatorAttribute
    {
        #region Overrides of ValidatorAttribute

        /// <summary>
        /// Each use of the attribute builds a new validator instance.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LinkPropertyColumnNameValidator();
        }

        #endregion
    }
}
