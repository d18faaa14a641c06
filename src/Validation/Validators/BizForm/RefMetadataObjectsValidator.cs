/*
 * Validates list properties of RefMetadataObject entries. The attribute can be applied several
 * times to a property, and it always produces a RefMetadataObjectsValueValidator whatever the
 * target type. That validator logs one result per entry that has neither a MetadataObjectName nor
 * a Target, using the default template from the validator resources, and reports its level as
 * OutRunTime.
 */
using System;
using System.Linq;
using const_tls2 = VALRELIO.Runtime.Metadata.Validation.ValidatorUtils.ValidatorsResources;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    #region RefMetadataObjectsValidatorAttribute
    /// <summary>
    /// 引用元数据对象属性的验证器。
    ///  IRefMetadataObject引用有记录某个类别的元数据对象
    /// </summary>    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class RefMetadataObjectsValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RefMetadataObjectsValidatorAttribute()
        {
        }

        /// <param name="targetType"></param>
        /// <returns></returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new RefMetadataObjectsValueValidator();
        }
    }
    #endregion

    #region RefMetadataObjectsValueValidator
    /// <summary>
    /// 引用元数据对象属性的验证器。
    /// </summary>  
    internal class RefMetadataObjectsValueValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// DoValidate
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="currentTarget"></param>
        /// <param name="validationUri"></param>
        /// <param name="validationResults"></param>
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // Anything other than a NoKeyNotifierList of RefMetadataObject makes the cast yield
            // null, so it returns without results, as an empty list does.
            NoKeyNotifierList<RefMetadataObject> valList = objectToValidate as NoKeyNotifierList<RefMetadataObject>;
            if (valList == null || valList.Count == 0)
                return;
            // Iterates a snapshot array rather than the live list; each failing entry adds its own
            // result, so two unnamed, untargeted entries give two results.
            Array.ForEach(valList.ToArray(), delegate(RefMetadataObject o)
            {
                // An entry with either a name or a target passes; for example, an empty name with
                // a non-null Target is accepted.
                if (string.IsNullOrEmpty(o.MetadataObjectName) && o.Target == null)
                {
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, o.MetadataObjectName), currentTarget, validationUri);
                    // This return leaves only the delegate for the current entry; the loop
                    // continues with the next one.
                    return;
                }


            });
        }

        protected override string DefaultMessageTemplate
        {
            get { return const_tls2.RefMetadataObjectsValueValidatorDefaultMessageTemplate; }
        }

        public override ResultType Level
        {
            get { return ResultType.OutRunTime; }
        }
    }
    #endregion
}
