/*
 * Rejects a query entity whose joins reuse an alias anywhere in the join tree. The attribute
 * targets classes, and its factory returns a QueryJoinsAliasValueValidator. DoValidate creates one
 * alias list per call and passes each top-level join to GetResult. GetResult walks that join and
 * its sub-joins depth first, records every alias in the shared list, and returns the first alias
 * it has already seen. Because the list is shared across all top-level joins, a repeat between two
 * separate join trees is caught as well as one within a single tree.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    #region QueryJoinsAliasValidatorAttribute
    /// <summary>
    /// 描述元数据步路的验证器特性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class QueryJoinsAliasValidatorAttribute : ValidatorAttribute
    {
        #region Methods

        /// <summary>
        /// 创建验证器对象
        /// </summary>
        /// <param name="targetType">目标类型</param>
        /// <returns>验证器对象</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // targetType is ignored, and a new instance is returned on each call.
            return new QueryJoinsAliasValueValidator();
        }

        #endregion
    }
    #endregion
    #region QueryJoinsAliasValueValidator
    /// <summary>
    /// 路径命名的验证器
    /// 不允许连接别名有重复
    /// </summary>
    public class QueryJoinsAliasValueValidator : AbstractMetadataValidator
    {
        #region Properties
        /// <summary>
        /// 获取验证失败的消息模板。
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.QueryJoinsAliasValueValidatorDefaultMessageTemplate; }
        }

        #endregion
        #region Configuration
        
        /// <summary>
        /// 检查连接的别名是否重复
        /// </summary>
        /// <param name="aliasList">别名集合</param>
        /// <param name="join">基连接信息</param>
        /// <returns>重复的别名，无重复时为空字符串</returns>
        private string GetResult(IList<string> aliasList, IJoinInfo join)
        {
            // List Contains uses the default ordinal string equality, so "t1" and "T1" count as
            // different aliases.
            if (aliasList.Contains(join.JoinAlias) )
            {
                return join.JoinAlias;
            }
            else
            {
                // The alias is recorded before the walk descends, so a sub-join that reuses its
                // parent's alias is caught at the sub-join.
                aliasList.Add(join.JoinAlias);
            }

            // For example, join A with sub-joins B and C, where C has a sub-join aliased A. The
            // list grows to A, B, C, then the inner A hits Contains and "A" is returned up through
            // each level.
            foreach( IJoinInfo joininfo in join.SubJoins)
            {
                string result = GetResult(aliasList, joininfo);
                // A non-empty result stops the walk at once, and later siblings are not visited.
                if (!string.IsNullOrEmpty(result))
                {
                    return result;

                }
            }
            // Empty means no repeat was found in this subtree. The aliases added here stay in the
            // list for the caller's next top-level join.
            return string.Empty;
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
            // Values of other types pass without any check.
            if (objectToValidate is IQueryEntityInfo)
            {
                IQueryEntityInfo queryEntity = objectToValidate as IQueryEntityInfo;
                MetadataList<IJoinInfo> Joins = queryEntity.Joins;

                // One list per validation call is shared by every top-level join.
                IList<string> aliasList = new List<string>() ;
                foreach (IJoinInfo join in queryEntity.Joins)
                {
                    string result = GetResult(aliasList, join);
                    if (!string.IsNullOrEmpty(result))
                    {
                        this.LogValidationResult(validationResults, this.GetMessage(objectToValidate, validationUri, result), currentTarget, validationUri);
                        // Returning after the first log reports only one repeated alias per query
                        // entity, even when several exist.
                        return;
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
