/*
 * Helpers for entity-rule validators: a display name for a rule, a check that a dependency
 * property exists on the owning entity or on an entity named by full name, and a splitter for
 * "entity.event" strings.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;

namespace VALRELIO.Runtime.Metadata.Validation.ValidatorUtils
{
    /// <summary>
    /// 实体规则校验的公共方法
    /// </summary>
    public static class RuleValidatorUtils
    {
        /// <summary>
        /// 依赖属性之间的分隔符
        /// </summary>
        public const char DEPENDENCYSEPERATOR = ',';

        /// <summary>
        /// 规则在消息中的显示名：名称(规则描述)
        /// </summary>
        public static string FormarRuleName(IRuleInfo rule)
        {
            // The second placeholder is filled from the rule's ToString().
            return string.Format("{0}({1})", rule.Name, rule);
        }

        /// <summary>
        /// 校验属性是否存在。属性名可以是所属实体的属性名，也可以是"实体完整名.属性名"
        /// </summary>
        /// <returns>存在返回true，否则返回false并给出错误消息</returns>
        public static bool ValidatePropertyNameWithMetadataFullName(IMetadataEngine engine, IRuleInfo rule, IPersistentEntityInfo owner, string propertyName, out string errorMessage)
        {
            errorMessage = string.Empty;
            // propertyName must not be null, because Trim would throw.
            string name = propertyName.Trim();
            IEntityInfo entity = owner;
            // The last dot separates entity and property: "A.B.Code" checks property "Code" on
            // entity "A.B", while a name without a dot is checked on owner.
            int index = name.LastIndexOf('.');
            if (index >= 0)
            {
                string entityName = name.Substring(0, index);
                name = name.Substring(index + 1);
                // With no engine, every qualified name fails as an unknown entity.
                entity = engine == null ? null : engine.TryGetObject<IEntityInfo>(entityName);
                if (entity == null)
                {
                    errorMessage = string.Format("实体【{0}】的规则【{1}】的依赖属性【{2}】中，实体【{3}】不存在。", owner.FullName, FormarRuleName(rule), propertyName, entityName);
                    return false;
                }
            }
            // The indexer returning null is taken as the property being absent; errorMessage stays
            // empty on success.
            if (entity[name] == null)
            {
                errorMessage = string.Format("实体【{0}】的规则【{1}】的依赖属性【{2}】中，实体【{3}】中不存在属性【{4}】。", owner.FullName, FormarRuleName(rule), propertyName, entity.FullName, name);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 将"实体完整名.事件名（或属性名）"分为实体名和事件名，格式不正确时两者为空
        /// </summary>
        public static void GetPropertyOrEvent(string eventName, out string propertyName, out string entityName)
        {
            int index = eventName.LastIndexOf('.');
            // index <= 0 rejects a string with no dot or with a leading dot, and the second test
            // rejects a trailing dot; for example, "A." gives two empty strings.
            if (index <= 0 || index == eventName.Length - 1)
            {
                propertyName = string.Empty;
                entityName = string.Empty;
                return;
            }
            // "Org.Person.OnSaved" gives entity "Org.Person" and property "OnSaved", each part
            // trimmed.
            entityName = eventName.Substring(0, index).Trim();
            propertyName = eventName.Substring(index + 1).Trim();
        }
    }
}
