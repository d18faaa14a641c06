/*
 * Checks that a foreign key column mapping pairs two columns with the same length and DbType. It
 * finds the local column by ColumnName in the table that encloses the target. It finds the
 * referenced column by RefColumnName in the master table named by the enclosing foreign key,
 * resolved through Engine.TryGetObject. One result is logged when both columns exist and differ. A
 * missing parent table, foreign key, master name, master table or column ends the check without a
 * result.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ColumnMapInfoValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.TableIColumnMapInfoValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IColumnMapInfo columnMap = objectToValidate as IColumnMapInfo;
            if (columnMap != null
                && currentTarget is IMetadataObject)
            {
                string columnName = columnMap.ColumnName;
                string refColumnName = columnMap.RefColumnName;
                IDataTableInfo parentTable = MetadataUtils.GetParent<IDataTableInfo>(currentTarget as IMetadataObject);
                IForeignKeyInfo parentForeignKey = MetadataUtils.GetParent<IForeignKeyInfo>(currentTarget as IMetadataObject);
                // When there is no enclosing foreign key the name becomes empty, so the check
                // below skips the engine lookup entirely.
                string masterTableName = parentForeignKey == null ? string.Empty : parentForeignKey.MasterTableName;
                if (!string.IsNullOrEmpty(masterTableName))
                {
                    IDataTableInfo masterTable = Engine.TryGetObject<IDataTableInfo>(masterTableName);
                    if (parentTable != null
                        && parentForeignKey != null
                        && masterTable != null)
                    {
                        // Both lookups take the first column whose name matches exactly; an
                        // unmatched name gives null and suppresses the comparison.
                        IDataColumnInfo column = parentTable.Columns.FirstOrDefault(col => col.Name == columnName);
                        IDataColumnInfo refColumn = masterTable.Columns.FirstOrDefault(col => col.Name == refColumnName);
                        if (column != null
                            && refColumn != null
                            && !IsEqual(column, refColumn))
                        {
                            this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only Length and DbType are compared; any other column property is ignored. Example:
        /// Length 10 NVarChar against Length 20 NVarChar is unequal and logs.
        /// </summary>
        private bool IsEqual(IDataColumnInfo column, IDataColumnInfo refColumn)
        {
            return column.Length == refColumn.Length &&
                column.DbType == refColumn.DbType;
        }
    }
}
