/*
 * Checks a column's length against the range allowed for the column's database type. The length
 * arrives as objectToValidate and the column itself as currentTarget. The column's DbType chooses
 * the range, and for Number the column's Scale is checked as well. Each failure is logged with the
 * type name and the allowed lower and upper bounds as the extra message arguments.
 */
using System;

using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class ColumnLengthValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return Validation.ValidatorUtils.ValidatorsResources.ColumnLengthValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults )
        {
            // The column comes from currentTarget, not from the value. If the target is not an
            // IDataColumnInfo, or the value is not an Int32, nothing is checked.
            Metadata.Model.Table.IDataColumnInfo dataColumnInfo = currentTarget as Metadata.Model.Table.IDataColumnInfo;

            if (objectToValidate != null && objectToValidate is Int32 && dataColumnInfo != null)
            {
                Int32 length = (Int32)objectToValidate;

                switch (dataColumnInfo.DbType)
                {
                    case Metadata.Model.DbType.VarChar:
                        {
                            // VarChar and VarBinary allow 1 to 4000, and NVarChar allows 1 to
                            // 2000. For example, an NVarChar length of 3000 logs a result with the
                            // arguments NVarChar, 1 and 2000.
                            if (!(length >= 1 && length <= 4000))
                            {
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, dataColumnInfo.DbType.ToString(), "1", (4000).ToString()), currentTarget, validationUri);
                            }
                        } break;
                    case Metadata.Model.DbType.NVarChar:
                        {
                            if (!(length >= 1 && length <= 2000))
                            {
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, dataColumnInfo.DbType.ToString(), "1", (2000).ToString()), currentTarget, validationUri);
                            }
                        } break;
                    case Metadata.Model.DbType.Char:
                        {
                            // Char accepts only a length of exactly 1, so both bounds in the
                            // message are 1.
                            if (!(length == 1))
                            {
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, dataColumnInfo.DbType.ToString(), (1).ToString(), (1).ToString()), currentTarget, validationUri);
                            }
                        } break;
                    case Metadata.Model.DbType.VarBinary:
                        {
                            if (!(length >= 1 && length <= 4000))
                            {
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, dataColumnInfo.DbType.ToString(), "1", (4000).ToString()), currentTarget, validationUri);
                            }
                        } break;
                    case Metadata.Model.DbType.Number:
                        {
                            // Number allows a length of 1 to 24 and, in a separate check, a scale
                            // of 0 to 6, so one column can log two results. The scale message
                            // still passes the length as the value, with bounds 0 and 6.
                            if (!(length >= 1 && length <= 24))
                            {
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, dataColumnInfo.DbType.ToString(), "1", (24).ToString()), currentTarget, validationUri);
                            }
                            if (!(dataColumnInfo.Scale >= 0 && dataColumnInfo.Scale <= 6))
                            {
                                base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, dataColumnInfo.DbType.ToString(), "0", (6).ToString()), currentTarget, validationUri);
                            }
                        } break;
                    // Any other database type is left unchecked and logs nothing.
                    default:
                        {
                            // do nothing
                        } break;
                }
            }
        }
    }
}
