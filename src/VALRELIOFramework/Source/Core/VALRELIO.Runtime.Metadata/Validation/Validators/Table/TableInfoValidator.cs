/*
 * Checks that a table's database name, index names, primary key name and foreign key names do not
 * clash with those of another table. It walks the Table root objects through Engine.VisitObjects
 * and compares each other table with the one being validated, ignoring case. Before each report it
 * stores the matching template in _defaultMessageTemplate, which DefaultMessageTemplate returns,
 * and points the ValidationURI at the clashing element. This lets one validator report several
 * kinds of clash, each with its own message.
 */
using System;

using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class TableInfoValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// Set just before each logged result, so the GetMessage call that follows uses the
        /// template for that kind of clash. The value stays set after the report, until the next
        /// clash replaces it.
        /// </summary>
        private string _defaultMessageTemplate;

        protected override string DefaultMessageTemplate
        {
            get
            {
                return _defaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            Metadata.Model.Table.IDataTableInfo currentTable = objectToValidate as Metadata.Model.Table.IDataTableInfo;

            // The visitor never sets cancel, so the walk goes through every table the engine
            // visits.
            Engine.VisitObjects((Metadata.Model.IRootMetadataObject metadataObject, ref bool cancel) =>
                {
                    if (metadataObject is Metadata.Model.Table.IDataTableInfo)
                    {
                        Metadata.Model.Table.IDataTableInfo validateTable = metadataObject as Metadata.Model.Table.IDataTableInfo;

                        // Skips the validated table itself by comparing references with
                        // currentTarget, so only other tables are compared.
                        if (validateTable != currentTarget)
                        {

                            // For example, ORDERS and orders count as the same table name.
                            if (string.Compare(validateTable.DbTableName, currentTable.DbTableName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                _defaultMessageTemplate = Validation.ValidatorUtils.ValidatorsResources.TableNameRepeatValidatorDefaultMessageTemplate;
                                // The URI is replaced so the result points at the DbTableName
                                // property rather than at the table as a whole.
                                validationUri = new ValidationURI("/DbTableName", "");
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, currentTable.DbTableName), currentTarget, validationUri);
                            }

                            // Every index of the validated table is compared with every index of
                            // the other table. Each matching pair logs one result, located at the
                            // validated table's index.
                            foreach (Metadata.Model.Table.IIndexInfo currnetIndex in currentTable.Indexes)
                            {
                                foreach (Metadata.Model.Table.IIndexInfo index in validateTable.Indexes)
                                {
                                    if(string.Compare(currnetIndex.Name,index.Name,StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        _defaultMessageTemplate = Validation.ValidatorUtils.ValidatorsResources.IndexRepeatValidatorDefaultMessageTemplate;
                                        validationUri = new ValidationURI(currnetIndex.ObjectPath, "");
                                        base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, index.Name), currentTarget, validationUri);
                                    }
                                }
                            }

                            // Both tables must have a primary key, and a missing key on either
                            // side skips this check.
                            if (currentTable.PrimaryKey != null && validateTable.PrimaryKey != null && string.Compare(currentTable.PrimaryKey.Name, validateTable.PrimaryKey.Name, StringComparison.OrdinalIgnoreCase ) == 0)
                            {
                                _defaultMessageTemplate = Validation.ValidatorUtils.ValidatorsResources.PrimaryKeyRepeatValidatorDefaultMessageTemplate;
                                validationUri = new ValidationURI(currentTable.PrimaryKey.ObjectPath, "");
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, currentTable.PrimaryKey.Name), currentTarget, validationUri);
                            }


                            // Foreign keys are compared pairwise in the same way as indexes, with
                            // one result for each matching name.
                            foreach (Metadata.Model.Table.IForeignKeyInfo currentFk in currentTable.ForeignKeys)
                            {
                                foreach (Metadata.Model.Table.IForeignKeyInfo fk in validateTable.ForeignKeys)
                                {
                                    if (string.Compare(currentFk.Name, fk.Name, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        _defaultMessageTemplate = Validation.ValidatorUtils.ValidatorsResources.ForeignKeyRepeatValidatorDefaultMessageTemplate;
                                        validationUri = new ValidationURI(currentFk.ObjectPath, "");
                                        base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, currentFk.Name), currentTarget, validationUri);
                                    }
                                }
                            }
                        }
                    }
                }, Metadata.Model.RootObjectType.Table);
        }
    }

    /// <summary>
    /// Can be applied to a class, more than once if needed, and each creation returns a new
    /// TableInfoValidator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class TableInfoValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new TableInfoValidator();
        }
    }
}
