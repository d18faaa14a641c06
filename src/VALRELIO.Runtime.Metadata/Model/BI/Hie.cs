/*
 * Describes a hierarchy as an ordered list of level references and gives it value equality over
 * that list. Equals compares references position by position, so the same levels in a different
 * order make two hierarchies unequal. GetHashCode folds the same three fields of each reference
 * into one number.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using System;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 层次信息
    /// </summary>

    [XStreamAlias("hie")]
    public class HieInfo : AbstractMetadataObject, IHieInfo
    {
        /// <summary>
        /// 层次引用集合
        /// </summary>
        private MetadataList<ILevelRefInfo> levelRefs;

        /// <summary>
        /// 层次引用集合
        /// </summary>
		[MetadataListValidator]
        public MetadataList<ILevelRefInfo> LevelRefs
        {
            get { return this.levelRefs; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HieInfo()
        {
            this.levelRefs = new MetadataList<ILevelRefInfo>(this, "levelRefs");
        }

        #region Object 成员

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="obj">目标对象</param>
        /// <returns>是否相等</returns>
        public override bool Equals(object obj)
        {
            // Any IHieInfo is accepted, not only HieInfo, so equality can hold across
            // implementations; null or an unrelated type gives false.
            IHieInfo target = obj as IHieInfo;
            if (target == null)
            {
                return false;
            }
            else
            {
                // Counts are compared first so the indexed loop below never reads past the end of
                // target.LevelRefs; two empty lists are equal.
                if (this.levelRefs.Count != target.LevelRefs.Count)
                {
                    return false;
                }
                else
                {
                    bool res = true;
                    for (int i = 0, iCount = this.levelRefs.Count; i < iCount; i++)
                    {
                        // Each pair must match on all three fields; LevelName uses string value
                        // equality, so a difference in case counts as unequal.
                        if (this.levelRefs[i].EnabledInHierarchy != target.LevelRefs[i].EnabledInHierarchy
                            || this.levelRefs[i].Index != target.LevelRefs[i].Index
                            || this.levelRefs[i].LevelName != target.LevelRefs[i].LevelName)
                        {
                            res = false;
                            break;
                        }
                    }
                    return res;
                }
            }
        }

        /// <summary>
        /// 输出Hash值
        /// </summary>
        /// <returns>Hash值</returns>
        public override int GetHashCode()
        {
            // Starts at 1 and adds one term per reference: for a single reference with
            // EnabledInHierarchy true and Index 2, the result is 1 + 1 + 16 + 21 × the name's
            // hash.
            int hashValue = 1;
            foreach (ILevelRefInfo levelRef in this.levelRefs)
            {
                if (string.IsNullOrWhiteSpace(levelRef.LevelName))
                {
                    // A blank level name discards the running sum and falls back to the base hash
                    // for the whole object.
                    hashValue = base.GetHashCode();
                    break;
                }
                hashValue = hashValue + levelRef.EnabledInHierarchy.GetHashCode() + levelRef.Index.GetHashCode() * 8 + levelRef.LevelName.GetHashCode() * 21;
            }
            return hashValue;
        }
        #endregion
    }
}
