/*
 * Reports an order number on a sorted column when another column in the same primary key or index
 * already uses it. It climbs from the column to the nearest parent that is an index or a primary
 * key and takes that parent's column list. One result is logged for each other column with an
 * equal OrderNo. With three columns sharing a value, validating any one of them logs two results.
 */
using System;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Table
{
    public class OrderNoValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.TableISortColumnOrderNoValueValidatorDefaultMessageTemplate;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            ISortedColumnInfo column = currentTarget as ISortedColumnInfo;
            if (objectToValidate!=null && column != null)
            {
                MetadataList<ISortedColumnInfo> columns = null;
                // The predicate stops at the first ancestor that is either an index or a primary
                // key, whichever is nearer.
                IMetadataObject metadata = MetadataUtils.GetParent<IMetadataObject>(column
                    , type=>type is IIndexInfo || type is IPrimaryKeyInfo);
                if (metadata is IPrimaryKeyInfo)
                {
                    columns = (metadata as IPrimaryKeyInfo) == null ? null : (metadata as IPrimaryKeyInfo).Columns;
                }
                else if(metadata is IIndexInfo)
                {
                    columns = (metadata as IIndexInfo) ==null ? null : (metadata as IIndexInfo).Columns;
                }
                // When no such parent exists, or its column list is null, there is nothing to
                // compare against.
                if (columns == null)
                {
                    return;
                }
                foreach(ISortedColumnInfo item in columns)
                {
                    // The column under validation is skipped by Equals, so its own OrderNo is not
                    // counted as a duplicate.
                    if (!item.Equals(column))
                    {
                        // Example: columns with OrderNo 1, 2 and 2. Validating the second column
                        // logs one result, caused by the third.
                        if (item.OrderNo.Equals(objectToValidate))
                        {
                            this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Results from this validator carry the Error level.
        /// </summary>
        public override ResultType Level
        {
            get
            {
                return ResultType.Error;
            }
        }
    }
}
