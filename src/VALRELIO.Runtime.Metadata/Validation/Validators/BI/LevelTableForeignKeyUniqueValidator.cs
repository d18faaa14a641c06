/*
 * Reports an error when a level reference's foreign key reuses one of the referenced level's own
 * column names. The key is compared with the level's DwKey and DwValue. For entity levels it is
 * also compared with DwChildKey and DwParentKey. The message names the dimension, hierarchy, level
 * and key.
 */
using System;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BI;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BI
{
    /// <summary>
    /// 层次引用的各粒度中的外键唯一不重复。
    /// </summary>
    public class LevelTableForeignKeyUniqueValidator : AbstractMetadataValidator
    {
        private ResultType _ValidateLevel = ResultType.Error;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string keyname = objectToValidate as string;
            // Blank keys are not checked here.
            if (string.IsNullOrWhiteSpace(keyname)) return;
            // The cast is to the concrete LevelRefInfo, so other ILevelRefInfo implementations are
            // skipped.
            ILevelRefInfo levelRef = currentTarget as LevelRefInfo;
            if (levelRef == null) return;
            ILevelInfo level = levelRef.LevelInfo;
            IHieInfo hie = MetadataUtils.GetParent<IHieInfo>(levelRef);
            IDimInfo dim = MetadataUtils.GetParent<IDimInfo>(levelRef);
            if (level == null || dim == null) return;
            // The == comparison is ordinal and case-sensitive, so "ID" and "id" do not collide.
            if((keyname == level.DwKey) || (keyname == level.DwValue)) //code的pk、 caption的pv
            {
                this.LogValidationResult(validationResults,
                    GetMessage(objectToValidate, validationUri, dim.Name,hie.Name, levelRef.LevelName,keyname),
                    currentTarget, validationUri);
            }
            // This check is independent of the one above. A key equal to both DwKey and DwChildKey
            // logs two results.
            if (level is IEntityLevelInfo)
            {
                if ((keyname == ((IEntityLevelInfo)level).DwChildKey) || (keyname == ((IEntityLevelInfo)level).DwParentKey))
                        {
                            this.LogValidationResult(validationResults,
                                GetMessage(objectToValidate, validationUri, dim.Name, hie.Name, levelRef.LevelName, keyname),
                                currentTarget, validationUri);
                        }
            }
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.LevelTableForeignKeyUniqueValidatorDefaultMessageTemplate;
            }
        }

        public override ResultType Level { get { return this._ValidateLevel; } }

    }
    /// <summary>
    ///  LevelTableForeignKeyUniqueValidator的校验属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class LevelTableForeignKeyUniqueValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LevelTableForeignKeyUniqueValidator();
        }
    }

}
