/*
 * Describes one level of a BI dimension: the warehouse table, key column and value column it maps
 * to, plus an auto-aggregation flag, each set through a setter that can raise a change event.
 * Visible is computed, not stored: it walks the hierarchies of the parent dimension found by
 * MetadataUtils.GetParent<IDimInfo> and reports whether any of them references this level by name
 * with EnabledInHierarchy set.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using System;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 层次级别信息
    /// </summary>
    [XStreamAlias("levelInfo")]
    public class LevelInfo : AbstractMetadataObject, ILevelInfo
    {
        /// <summary>
        /// 是否自动聚合
        /// </summary>
        private Boolean isAutoAggregation;

        /// <summary>
        /// 是否在层次中启用
        /// </summary>
        public Boolean Visible
        {
            get
            {
                // An unnamed level cannot match any level reference, so it is reported hidden
                // without searching.
                if (string.IsNullOrWhiteSpace(this.Name))
                {
                    return false;
                }
                IDimInfo dimInfo = Utils.MetadataUtils.GetParent<IDimInfo>(this);
                // With no parent dimension or no hierarchies, nothing can enable the level.
                if (dimInfo == null || dimInfo.HieInfos.Count == 0)
                {
                    return false;
                }
                // isDefinition stays true until a matching enabled reference is found, and the
                // getter returns its negation. Example: hierarchies H1 (A disabled, B enabled) and
                // H2 (A enabled); level A passes over H1's disabled ref, matches in H2 and returns
                // true, while level C matches nothing and returns false.
                bool isDefinition = true;
                foreach (IHieInfo hieInfo in dimInfo.HieInfos)
                {
                    // Null hierarchies, hierarchies without references and null references are
                    // skipped; names are compared with case-sensitive string equality.
                    if (hieInfo != null && hieInfo.LevelRefs.Count != 0)
                    {
                        foreach (ILevelRefInfo levelRef in hieInfo.LevelRefs)
                        {
                            if (levelRef != null && levelRef.LevelName == this.Name && levelRef.EnabledInHierarchy)
                            {
                                isDefinition = false;
                                break;
                            }
                        }
                        // The inner break only leaves the reference loop, so this second break
                        // stops scanning the remaining hierarchies after the first match.
                        if (!isDefinition)
                        {
                            break;
                        }
                    }
                }
                return !isDefinition;
            }
        }
        /// <summary>
        /// 是否自动聚合
        /// </summary>
		public Boolean IsAutoAggregation
        {
            get { return this.isAutoAggregation; }
            set
            {
                // With notifications enabled the old value is captured before assignment and
                // passed with the new one to OnPropertyChanged; otherwise the field is just
                // assigned. DwTable, DwKey and DwValue follow the same pattern.
                if (this.NotifyEnabled)
                {
                    Boolean oldValue = this.IsAutoAggregation;
                    this.isAutoAggregation = value;   
                    this.OnPropertyChanged("IsAutoAggregation", oldValue, value);
                }
                else
                {
                    this.isAutoAggregation = value;
                }
            }
        }

        /// <summary>
        /// 相关联的层次表
        /// </summary>
        private String dwTable;

        /// <summary>
        /// 相关联的层次表
        /// </summary>
        [NotNullOrEmptyValidator]
        [IdentificationStringBIKeywordValidator]
        [IdentificationStringValidator]
        [IdentificationStringDBKeywordValidator]
        [EntityLevelTableValidator]
        [IdentificationStringCSKeywordValidator]
        [StringLengthValidator(30)]
		public String DwTable
        {
            get { return this.dwTable; }
            set
            {
                if (this.NotifyEnabled)
                {
                    string oldValue = this.DwTable;
                    this.dwTable = value;
                    this.OnPropertyChanged("DwTable", oldValue, value);
                }
                else
                {
                    this.dwTable = value;
                }
            }
        }

        /// <summary>
        /// 相关联的自增ID
        /// </summary>
		private String dwKey;

        /// <summary>
        /// 相关联的自增ID
        /// </summary>
        [NotNullOrEmptyValidator]
        [IdentificationStringBIKeywordValidator]
        [IdentificationStringValidator]
        [IdentificationStringDBKeywordValidator]
        [IdentificationStringCSKeywordValidator]
        [StringLengthValidator(30)]
		public String DwKey
        {
            get { return this.dwKey; }
            set
            {
                if (this.NotifyEnabled)
                {
                    string oldValue = this.DwKey;
                    this.dwKey = value;
                    this.OnPropertyChanged("DwKey", oldValue, value);
                }
                else
                {
                    this.dwKey = value;
                }
            }
        }

        /// <summary>
        /// 层次字段或值字段
        /// </summary>
		private String dwValue;

        /// <summary>
        /// 层次字段或值字段
        /// </summary>
        [NotNullOrEmptyValidator]
        [IdentificationStringBIKeywordValidator]
        [IdentificationStringValidator]
        [IdentificationStringDBKeywordValidator]
        [IdentificationStringCSKeywordValidator]
        [StringLengthValidator(30)]
		public String DwValue
        {
            get { return this.dwValue; }
            set
            {
                if (this.NotifyEnabled)
                {
                    // Reading the field rather than the property gives the same old value, since
                    // the getter returns the field unchanged.
                    string oldValue = this.dwValue;
                    this.dwValue = value; 
                    this.OnPropertyChanged("DwValue", oldValue, value);
                }
                else
                {
                    this.dwValue = value;
                }
            }
        }
    }
}
