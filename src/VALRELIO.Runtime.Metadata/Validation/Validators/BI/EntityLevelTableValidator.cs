/*
 * Reports an error when more than one level of the same entity dimension names the same warehouse
 * table. The validated value is a table name and the target is a level. Sibling levels are read
 * from the LevelInfos of the enclosing dimension, which is found with MetadataUtils.GetParent. The
 * attribute class creates the validator for a decorated property.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BI;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BI
{
    /// <summary>
    /// 校验实体层次表的值是否符合定义。
    /// 1.表名在本维度中必须唯一。
    /// </summary>
    public class EntityLevelTableValidator : AbstractMetadataValidator
    {
        private ResultType _ValidateLevel = ResultType.Error;

        protected override void DoValidate( object objectToValidate,object currentTarget,ValidationURI validationUri,ValidationResults validationResults)
        {
            string tableName = objectToValidate as string;
            ILevelInfo level = currentTarget as ILevelInfo;

            IDimInfo dim = MetadataUtils.GetParent<IDimInfo>(level);


            // Blank table names are not compared at all, so several levels with no table are never
            // reported as duplicates.
            if (string.IsNullOrWhiteSpace(tableName) || dim == null)  return;
            MetadataList<ILevelInfo> levels = dim.LevelInfos;
            if (dim == null || levels == null || levels.Count == 0) return;
            // Only dimensions whose DimType is Entity are checked. Other dimension types may share
            // table names across levels.
            if (dim.DimType != DimType.Entity) return;

            // The == comparison is ordinal and case-sensitive. When the value is this level's own
            // DwTable, the level matches itself, so one match is normal. Example: DwTable values
            // "A", "A", "B" with tableName "A" give 2 matches and an error.
            var applyLevels = levels.Where(level1 => level1.DwTable == tableName).ToArray();
            if(applyLevels !=null && applyLevels.Length >1)
            {
                // The message arguments are the dimension name and the repeated table name. The
                // result is attached to the level being validated.
                LogValidationResult(validationResults,
                    GetMessage(objectToValidate, validationUri, dim.Name, tableName),
                    currentTarget, validationUri);
                return;
            }


        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.EntityLevelTableValidatorDefaultMessageTemplate;
            }
        }

        public override ResultType Level
        {
            get { return this._ValidateLevel; }
        }

    }
    /// <summary>
    ///  EntityLevelTableValidator的校验属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property,AllowMultiple =true,Inherited =false)]
    public class EntityLevelTableValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new EntityLevelTableValidator();
        }
    }


}
