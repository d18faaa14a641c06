/*
 * Reports a referenced column name in a column map that is missing from the master table of the
 * foreign key enclosing that map. The master table is resolved by name through
 * Engine.TryGetObject. If either the foreign key or the table cannot be found, no check is made.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ForeignKeyRefColumnNameExistValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.TableFKRefColumnNameExistValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IColumnMapInfo columnMap = currentTarget as IColumnMapInfo;
            if (objectToValidate != null
                && columnMap != null)
            {
                IForeignKeyInfo parentFk = MetadataUtils.GetParent<IForeignKeyInfo>(columnMap);
                if (parentFk != null)
                {
                    string masterTableName = parentFk.MasterTableName;
                    IDataTableInfo masterTable = Engine.TryGetObject<IDataTableInfo>(masterTableName);
                    if (masterTable != null)
                    {
                        // The match is case-sensitive string equality. A value that is not a
                        // string never equals a column name, so it is always reported once the
                        // master table is found.
                        bool contains = masterTable.Columns.Any(c => c.Name.Equals(objectToValidate));
                        if (!contains)
                        {
                            // The message receives the foreign key's name and the column name as
                            // its two format arguments.
                            this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, parentFk.Name, objectToValidate.ToString()), currentTarget, validationUri);
                        }
                    }
                }
            }
        }
    }
}
