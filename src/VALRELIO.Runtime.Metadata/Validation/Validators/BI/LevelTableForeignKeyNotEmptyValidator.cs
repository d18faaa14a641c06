/*
 * Checks the foreign key on each level reference in a hierarchy. The last referenced level must
 * leave the key blank, and every earlier level must fill it in. The validated value is the key
 * name and the target is a LevelRefInfo. Its Index is compared with the LevelRefs count of the
 * enclosing hierarchy, which is found through MetadataUtils.GetParent together with the dimension.
 * An index out of range is reported in place of the key rule.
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
    /// 层次引用的各粒度中的外键是否符合规则。
    /// 1.每个层次只能有最后一级的外键才为空，其余不能为空。
    /// </summary>
    public class LevelTableForeignKeyNotEmptyValidator : AbstractMetadataValidator
    {
        private ResultType _ValidateLevel = ResultType.Error;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string keyname = objectToValidate as string;        
            // The cast is to the concrete LevelRefInfo, so other ILevelRefInfo implementations are
            // skipped.
            ILevelRefInfo levelRef = currentTarget as LevelRefInfo;
            if (levelRef == null) return;
            // Only references to entity levels are checked. References to any other level kind
            // return without a result.
            IEntityLevelInfo level = levelRef.LevelInfo as IEntityLevelInfo;
            IHieInfo hie = MetadataUtils.GetParent<IHieInfo>(levelRef);
            IDimInfo dim = MetadataUtils.GetParent<IDimInfo>(levelRef);
            if (level == null || hie == null|| dim == null) return;
            // Index must lie in the range 0 to Count-1. Example: with 3 references, an Index of 3
            // or -1 logs the range message and stops.
            if(levelRef.Index <0 || levelRef.Index >=hie.LevelRefs.Count) 
            {
                this.LogValidationResult(validationResults,
                    GetMessage(objectToValidate, validationUri, dim.Name, hie.Name, "索引值超出层次总数的范围"),
                    currentTarget, validationUri);
                return;
            }
            // With 3 references, only Index 2 counts as the last level.
            bool islastlevel =( levelRef.Index == (hie.LevelRefs.Count - 1));
            if(islastlevel)//最后一个粒度子键要为空
            {
                // The last level fails when its key holds any non-whitespace text. The message
                // names the referenced level.
                if (!string.IsNullOrWhiteSpace(keyname))
                {
                    this.LogValidationResult(validationResults,
                        GetMessage(objectToValidate, validationUri, dim.Name, hie.Name, string.Format("引用粒度{0}的外键必须为空",levelRef.LevelName)),
                        currentTarget, validationUri);
                }
            }
            else
            {
                // A null, empty or whitespace-only key on any non-last level is reported.
                if (string.IsNullOrWhiteSpace(keyname))
                {
                    this.LogValidationResult(validationResults,
                        GetMessage(objectToValidate, validationUri, dim.Name, hie.Name, string.Format("引用粒度{0}外键不能为空", levelRef.LevelName)),
                        currentTarget, validationUri);
                }            
            }
        }

        protected override string DefaultMessageTemplate {get {return ValidatorsResources.LevelTableForeignKeyNotEmptyValidatorDefaultMessageTemplate;}}

        public override ResultType Level { get { return this._ValidateLevel; } }

    }
    /// <summary>
    ///  LevelTableForeignKeyNotEmptyValidator的校验属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class LevelTableForeignKeyNotEmptyValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LevelTableForeignKeyNotEmptyValidator();
        }
    }

}
