/*
 * Checks that the value set on a join names a link property of the entity the join starts from.
 * The attribute's factory supplies a QueryJoinsValueValidator. DoValidate treats the current
 * target as a join and goes two Owner steps up. It takes that object's entity as a
 * PersistentEntityInfo, whether the object is a query entity or an enclosing join. It logs a
 * message when no link property name equals the value. The lookup runs inside a try block whose
 * catch discards every exception, so a failure anywhere ends validation silently.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.WindowView;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    #region QueryJoinsValidatorAttribute
    /// <summary>
    /// 描述元数据步路的验证器特性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class QueryJoinsValidatorAttribute : ValidatorAttribute
    {
        #region Methods

        /// <summary>
        /// 创建验证器对象
        /// </summary>
        /// <param name="targetType">目标类型</param>
        /// <returns>验证器对象</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // targetType is ignored, and each call builds a new validator.
            return new QueryJoinsValueValidator();
        }

        #endregion
    }
    #endregion
    #region QueryJoinsValueValidator
    /// <summary>
    /// 路径命名的验证器
    /// </summary>
    public class QueryJoinsValueValidator : AbstractMetadataValidator
    {
        #region Properties
        /// <summary>
        /// 获取验证失败的消息模板。
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.QueryJoinsValueValidatorDefaultMessageTemplate; }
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
            // A null value, meaning no link name is set, is not checked.
            if (objectToValidate == null)
            {
                return;
            }
            try
            {
            IJoinInfo currentJoin = currentTarget as IJoinInfo;
            // Two Owner steps lead to the object above the join. Only a query entity or a join
            // found there leads to a check.
            IMetadataObject parent = currentJoin.Owner.Owner as IMetadataObject;
            // This stays null when that object is of another kind or its entity is not a
            // PersistentEntityInfo. The dereference below then throws into the catch, and no
            // message is logged.
            PersistentEntityInfo persistent = null;
            //若父节点是查询实体列表
            if (parent is IQueryEntityInfo)
            {
                IQueryEntityInfo querypentity = parent as IQueryEntityInfo;
                persistent = querypentity.Entity as PersistentEntityInfo;
            }//若父节点是连接对象
            else if (parent is IJoinInfo)
            {
                IJoinInfo joinparent = parent as IJoinInfo;
                persistent = joinparent.Entity as PersistentEntityInfo;
            }
            // Every link property of the source entity is a candidate name for the value.
            ILinkPropertyInfo[] links
              = persistent.GetAllLinkProperties();
                // string.Equals(object) is ordinal and case-sensitive, and it returns false for a
                // value that is not a string, so such a value is reported.
                bool bl= links.Any(link =>link.Name.Equals(objectToValidate)) ;
                // Arguments after the value and URI are the source entity name, then the join's
                // own entity name, then the value as text.
                if (!bl)
                {
                    //提示 "连接属性名称{0}在实体{1}上不存在，或无效连接名称{2}"
                    base.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri,persistent.Name,currentJoin.Entity.Name,objectToValidate.ToString()), currentTarget, validationUri);
                }
            }
            catch {}
           
        }

        #endregion
    }
    #endregion
}
