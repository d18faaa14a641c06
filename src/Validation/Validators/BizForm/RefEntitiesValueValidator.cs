/*
 * Checks that each reference entity naming a business dimension actually resolves to one. Entries
 * come from objectToValidate. An entry whose BizDimName is set but whose BizDim is null logs a
 * result carrying both names, and entries with no dimension name are skipped.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    using System;
    using System.Linq;

    using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
    using VALRELIO.Runtime.Metadata.Model;
    using VALRELIO.Runtime.Validation;
    using VALRELIO.Runtime.Metadata.Model.BizForm;

    /// <summary>
    /// 业务实体的参照对象验证器
    /// </summary>
    public class RefEntitiesValueValidator : AbstractMetadataValidator
    {
        #region Protected Methods

        protected override void DoValidate(
            object objectToValidate, 
            object currentTarget,
            ValidationURI validationUri, 
            ValidationResults validationResults)
        {
            NoKeyNotifierList<RefEntityInfo> refEntitys = objectToValidate as NoKeyNotifierList<RefEntityInfo>;

            if (refEntitys == null || refEntitys.Count == 0)
            {
                return;
            }

            Array.ForEach(refEntitys.ToArray(), re =>
            {
                // An empty BizDimName means no dimension is required, so a null BizDim is not
                // reported in that case.
                if (!string.IsNullOrEmpty(re.BizDimName))
                {
                    if (re.BizDim == null)
                    {
                        base.LogValidationResult(
                            validationResults,
                            GetMessage(objectToValidate, validationUri, string.Format("参照实体【{0}】的业务维度【{1}】不存在", re.Name, re.BizDimName)),
                            currentTarget,
                            validationUri);
                    }
                }
            });
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.RefEntitiesValueValidatorDefaultMessageTemplate;

            }
        }

        /// <summary>
        /// Keeps the base class severity, unlike the other validators here, which force Error.
        /// </summary>
        public override ResultType Level
        {
            get { return base.Level; }
        }
        #endregion
    }
}
