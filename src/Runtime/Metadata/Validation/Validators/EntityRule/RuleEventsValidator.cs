/*
 * Checks the trigger events listed on a rule. objectToValidate is a list of strings and
 * currentTarget is the rule, whose Owner.Owner must be a persistent entity. Each entry is split by
 * RuleValidatorUtils.GetPropertyOrEvent into an entity name and an event name. The entity is
 * looked up through the validator's Engine, and the event must appear among that entity's events.
 * Every bad entry logs its own Error result and the loop moves on, so one call can report several
 * entries.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Event;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule
{
    /// <summary>
    /// Holds the entity and event found for the entry being checked in two fields. These are
    /// overwritten on each loop pass and keep whatever the last lookup set after DoValidate
    /// returns.
    /// </summary>
    public class RuleEventsValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// 触发事件对应的实体
        /// </summary>
        private IPersistentEntityInfo _EntityOfTrrigerEvent = null;

        /// <summary>
        /// 触发事件对应的事件
        /// </summary>
        private IEventInfo _EventOfTrrigerEvent = null;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IRuleInfo ruleObject = currentTarget as IRuleInfo;
            if (ruleObject == null)
                return;

            IPersistentEntityInfo owner = ruleObject.Owner.Owner as IPersistentEntityInfo;
            //这里不应该出现的
            if (owner == null)
                return;

            NoKeyNotifierList<string>  trrigerEvents = objectToValidate as NoKeyNotifierList<string>;
            // A null or empty list, or a value that is not this list type, is accepted with no
            // result.
            if(trrigerEvents == null || trrigerEvents.Count == 0)
                return;

            string errorMessage = string.Empty;

          foreach(var eventName in trrigerEvents)
          {
              if (string.IsNullOrWhiteSpace(eventName))
              {
                  errorMessage = string.Format("实体【{0}】的规则【{1}】的触发事件中有值为空的无效事件。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject));
                  LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, errorMessage), currentTarget, validationUri);
                  continue;
              }

              string propertyName = string.Empty;
              string entityName = string.Empty;
              //获取属性和实体名
              RuleValidatorUtils.GetPropertyOrEvent(eventName, out propertyName, out entityName);

              // Both parts must be non-blank. An entry that yields only one of them is reported as
              // badly formatted rather than looked up.
              if (string.IsNullOrWhiteSpace(propertyName) || string.IsNullOrWhiteSpace(entityName))
              {
                  errorMessage = string.Format("实体【{0}】的规则【{1}】的触发事件【{2}】的格式不正确。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), eventName);
                  LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, errorMessage), currentTarget, validationUri);
                  continue;
              }

              //获取实体
              _EntityOfTrrigerEvent = this.Engine.TryGetObject<IPersistentEntityInfo>(entityName);
              if (_EntityOfTrrigerEvent == null)
              {
                  errorMessage = string.Format("实体【{0}】的规则【{1}】的触发事件【{2}】的实体【{3}】不存在。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), eventName,entityName);
                  LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, errorMessage), currentTarget, validationUri);
                  continue;
              }

              //判断实体中是否有这个事件
              bool isValid = false;
              // An entity that has no events, or whose events include none with exactly this name,
              // leaves isValid false, and the entry is reported.
              var events = _EntityOfTrrigerEvent.GetAllEvents();
              if (events != null && events.Length > 0)
              {
                  _EventOfTrrigerEvent = events.FirstOrDefault(e => e.Name == propertyName);
                  isValid = _EventOfTrrigerEvent != null;
              }

              if (!isValid)
              {
                  errorMessage = string.Format("实体【{0}】的规则【{1}】的触发事件【{2}】中，实体【{3}】中不存在属性【{4}】。", owner.FullName, RuleValidatorUtils.FormarRuleName(ruleObject), eventName,entityName,propertyName);
                  LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, errorMessage), currentTarget, validationUri);
              }
          }
       
        }

        /// <summary>
        /// 缺省消息模板
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.RuleEventsValidatorDefaultMessageTemplate; }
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
    /// 规则是否合法
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class RuleEventsValidatorAttribute : ValidatorAttribute
    {
        protected override Runtime.Validation.Validator DoCreateValidator(Type targetType)
        {
            // A new validator is created on each call, so validators made by separate calls do not
            // share the two lookup fields.
            return new RuleEventsValidator();
        }
    }
}
