/*
 * Flags a result entry whose data type is not a simple basic type when that entry sits inside a
 * result map. The attribute's DoCreateValidator supplies the validator. DoValidate treats the
 * validated value as the DataType and the current target as the result entry. It walks up to the
 * enclosing result map and logs one message naming the map and the entry's property name.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
    #region ResultDataTypeIsSampleValidatorAttribute
    /// <summary>
    /// 查询结果数据类的基本类类型是否是简单结果类型的验证器。
    /// 在正常输出类型为简单类型，则必须是简单类型的数据源
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class ResultDataTypeIsSampleValidatorAttribute : ValidatorAttribute
    {
        #region Methods

        /// <summary>
        /// 创建验证器对象
        /// </summary>
        /// <param name="targetType">目标类型</param>
        /// <returns>验证器对象</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // targetType is ignored, and each call returns a new validator instance.
            return new ResultDataTypeIsSampleValidator();
        }

        #endregion
    }
    #endregion

    #region ResultDataTypeIsSampleValidator
    /// <summary>
    /// 查询结果数据类的基本类类型是否是简单类型的验证器。
    /// </summary>
    public class ResultDataTypeIsSampleValidator : AbstractMetadataValidator
    {
        #region Properties
        /// <summary>
        /// 获取验证失败的消息模板。
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.ResultDataTypeIsSampleValidatorDefaultMessageTemplate; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// 执行验证。
        /// </summary>
        /// <param name="objectToValidate">要验证的值。</param>
        /// <param name="currentTarget">要验证的对象。</param>
        /// <param name="validationUri">当前被验证的对象的URI路径。</param>
        /// <param name="validationResults">验证结果。</param>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            var dataType = objectToValidate as DataType;
            // Targets that are not result entries end validation without a message.
            if (!(currentTarget is IResultInfo)) return;
            // Climbs from the result entry to its nearest result map. A null map means the entry
            // is not inside one, so nothing is reported.
            var _map = MetadataUtils.GetParent<IResultMapInfo>(currentTarget as IResultInfo);
            // Both conditions must hold. For example, a non-simple type on an entry with no
            // enclosing map produces no message.
            if (!_BasicTypeCode.IsSimpleType(dataType.BasicType) && _map != null)
            {
                // The arguments after the value and URI are the map name, then the entry's
                // property name.
                this.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, _map.Name, (currentTarget as IResultInfo).PropertyName),
                            currentTarget, validationUri);
            }
        }
        #endregion
    }
    #endregion
}
