/*
 * Checks the aggregation property named by an aggregation rule. The rule comes from currentTarget
 * and the property name from objectToValidate. The rule's Owner.Owner must be a persistent entity.
 * The rule's link property must be one of that entity's link properties that is a composing
 * source, and the entity at its other end is the child whose numeric properties are searched for
 * the aggregation name. The checks run in order, and the first failure logs one Error-level result
 * and stops, so one call yields at most one result. The attribute attaches the validator to a
 * metadata property by creating a fresh instance.
 */
using System;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule
{
    /// <summary>
    /// 子实体的聚合属性是否存在
    /// </summary>
    class AggregationPropertyNameValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// Returns silently, with no result, when the target is not an aggregation rule or its
        /// owner chain does not lead to a persistent entity. The link name is checked before the
        /// aggregation name, so a rule missing both reports only the link.
        /// </summary>
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IAggregationRuleInfo ruleObject = currentTarget as IAggregationRuleInfo;
            if (ruleObject == null)
                return;
            IPersistentEntityInfo owner = ruleObject.Owner.Owner as IPersistentEntityInfo;
            //这里不应该出现的
            if (owner == null)
                return;
            string message = string.Empty;
            string linkpropertyName = ruleObject.LinkPropertyName;
            // objectToValidate is the aggregation property name itself; a non-string value becomes
            // null here and is then reported as an empty aggregation property.
            string aggregationPropertyName = objectToValidate as string;
            if (string.IsNullOrWhiteSpace(linkpropertyName))
            {
                message = string.Format("实体【{0}】的聚合计算规则【{1}】的连接属性(LinkPropertyName)为空。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject));
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
                return;
            }
            if (string.IsNullOrWhiteSpace(aggregationPropertyName))
            {
                message = string.Format("实体【{0}】的聚合计算规则【{1}】的聚合属性为空。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject));
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
                return;
            }
            // An entity with no link properties at all gets the same not-found message as an
            // unmatched link name.
            ILinkPropertyInfo[] allLinkProperties = owner.GetAllLinkProperties();
            if (allLinkProperties == null || allLinkProperties.Length == 0)
            {
                message = string.Format("实体【{0}】的聚合计算规则【{1}】的连接属性(LinkPropertyName)【{2}】不存在。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), linkpropertyName);
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
                return;
            }
            bool linkpropertyNameIsExist = false;
            IPersistentEntityInfo childEntity = null;
            foreach (var prop in allLinkProperties)
            {
                // A link matches only when all three hold: it is the source side, it composes the
                // child, and its name equals the rule's link name exactly, case included. The
                // first match wins.
                if (prop.IsSource && prop.IsCompose && prop.Name == linkpropertyName)
                {
                    linkpropertyNameIsExist = true;
                    // The opposite entity becomes the child that is searched below. A matching
                    // link whose opposite entity is null gets its own message rather than the
                    // not-found one.
                    childEntity = prop.OppositeEntity;
                    break;
                }
            }
            //检查连接属性是否存在
            if (!linkpropertyNameIsExist)
            {
                message = string.Format("实体【{0}】的聚合计算规则【{1}】的连接属性(LinkPropertyName)【{2}】不存在。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), linkpropertyName);
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
                return;
            }

            //检查子实体是否存在
            if (childEntity == null)
            {
                message = string.Format("实体【{0}】的聚合计算规则【{1}】的连接属性(LinkPropertyName)【{2}】对应的实体不存在。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), linkpropertyName);
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
                return;
            }
            else
            {
                //检查聚合属性是否存在以及类型是不是数值类型
                IPersistentPropertyInfo[] properties = childEntity.GetAllPersistentProperties();
                if (properties == null || properties.Length == 0)
                {
                    message = string.Format("实体【{0}】的聚合计算规则【{1}】的连接属性(LinkPropertyName)【{2}】对应的实体【{3}】中没有任何属性。",
                                            owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), linkpropertyName, childEntity.FullName);
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
                    return;
                }
                bool aggregationPropertyNameIsExist = false;
                foreach (var p in properties)
                {
                    // Only Decimal, Double, Integer and Long properties are candidates. A name
                    // that exists on the child with another type, for example a string property
                    // called Amount, is still reported as not present.
                    if (p.DataType.BasicType == BasicDataType.Decimal || p.DataType.BasicType == BasicDataType.Double ||
                       p.DataType.BasicType == BasicDataType.Integer || p.DataType.BasicType == BasicDataType.Long)
                    {
                        if (p.Name == aggregationPropertyName)
                        {
                            aggregationPropertyNameIsExist = true;
                            break;
                        }
                    }
                }
                //如果聚合属性不存在
                if (!aggregationPropertyNameIsExist)
                {
                    message = string.Format("实体【{0}】的聚合计算规则【{1}】的聚合属性(AggregationPropertyName)【{2}】不存在于对应的实体【{3}】中。",
                                            owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), aggregationPropertyName, childEntity.FullName);
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, message), currentTarget, validationUri);
                }
            }

        }

        /// <summary>
        /// 缺省消息模板
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.AggregationPropertyNameValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// 校验错误的严重级别
        /// </summary>
        public override ResultType Level
        {
            get
            {
                // Every result this validator logs is reported as an error, whichever check
                // failed.
                return ResultType.Error;
            }
        }
    }

    /// <summary>
    /// 子实体的聚合属性是否存在
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class AggregationPropertyNameValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Ignores targetType and returns a new validator on each call, so no instance is reused
        /// between attribute uses.
        /// </summary>
        protected override Runtime.Validation.Validator DoCreateValidator(Type targetType)
        {
            return new AggregationPropertyNameValidator();
        }
    }
}
