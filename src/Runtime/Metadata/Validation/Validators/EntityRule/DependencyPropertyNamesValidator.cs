/*
 * Checks that each name in a rule's dependency-property string refers to an existing property. The
 * string comes from objectToValidate and the rule from currentTarget. The string is split on the
 * shared dependency separator, and every piece is handed to
 * RuleValidatorUtils.ValidatePropertyNameWithMetadataFullName together with the validator's
 * Engine, the rule and its owning persistent entity. Unlike the aggregation check, each failing
 * name logs its own Error result, so one call can yield several.
 */
using System;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule
{
    /// <summary>
    /// 验证规则依赖属性是否存在
    /// </summary>
    class DependencyPropertyNamesValidator : AbstractMetadataValidator
    {
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IRuleInfo ruleObject = currentTarget as IRuleInfo;
            if (ruleObject == null)
                return;
            IPersistentEntityInfo owner = ruleObject.Owner.Owner as IPersistentEntityInfo;
            //这里不应该出现的
            if (owner == null)
                return;
            string dependencyPropertyNames = objectToValidate as string;
            // A blank or missing dependency string is allowed and yields no result at all.
            if (string.IsNullOrWhiteSpace(dependencyPropertyNames))
                return;

            // RemoveEmptyEntries drops the empty pieces between adjacent separators. A value made
            // only of separators therefore yields no names and is reported as badly formatted
            // instead of being accepted.
            string[] propNames = dependencyPropertyNames.Split(new char[] { RuleValidatorUtils.DEPENDENCYSEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            //如果分隔符中没有内容
            if (propNames == null || propNames.Length == 0)
            {
               string message = string.Format("实体【{0}】的规则【{1}】的依赖属性【{2}】的格式不正确。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject),dependencyPropertyNames);
               this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
               return;
            }

            bool flag = false;
            string errorMessage = string.Empty;
            foreach (var propName in propNames)
            {
                //验证属性是否存在这个，存在返回true,不存在返回false,并返回错误消息
                flag = RuleValidatorUtils.ValidatePropertyNameWithMetadataFullName(this.Engine, ruleObject, owner, propName, out errorMessage);
                // The error text comes from the helper rather than this class. The loop continues
                // after a failure, so every bad name is reported.
                if(!flag)
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, errorMessage), currentTarget, validationUri);
            }
        }

        /// <summary>
        /// 缺省消息模板
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.DependencyPropertyNamesValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// 校验错误的严重级别
        /// </summary>
        public override ResultType Level
        {
            get
            {
                return ResultType.Error;
            }
        }
    }

    /// <summary>
    /// 检查依赖属性的名称是否存在
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class DependencyPropertyNamesValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// 创建校验器
        /// </summary>
        /// <param name="targetType"></param>
        /// <returns></returns>
        protected override Runtime.Validation.Validator DoCreateValidator(Type targetType)
        {
            // Creates a new validator on each call; targetType plays no part.
            return new DependencyPropertyNamesValidator();
        }
    }
}
