/*
 * Rule that compares the rule's own property with another property through a comparison operator.
 * The two notifying properties hold the other property's name and the operator. ToString joins
 * both names with the operator text looked up in RuleInfoHelper.ComparisonTypeDiscrip. A separate
 * target alias carries XStreamOmitField.
 */
using System;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 属性比较的元数据
    /// </summary>
    [XStreamAlias("uiPropertyComparisionRule")]
    public class PropertyComparisionRuleInfo : ConstraintRuleInfo, IPropertyComparisionRuleInfo
    {
        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            get { return "属性比较"; }
        }

        private string propertyToCompare;

        /// <summary>
        /// 被比较的属性名
        /// </summary>
        public string PropertyToCompare
        {
            get { return propertyToCompare; }
            set
            {
                if (NotifyEnabled)
                {
                    String oldVal = PropertyToCompare;
                    this.propertyToCompare = value;
                    OnPropertyChanged("PropertyToCompare", oldVal, value);
                }
                else
                {
                    this.propertyToCompare = value;
                }
            }
        }

        private ComparisonType comparisonOperator;
        /// <summary>
        /// 比较运算符
        /// </summary>
        public ComparisonType ComparisonOperator
        {
            get { return comparisonOperator; }
            set
            {
                if (NotifyEnabled)
                {
                    ComparisonType oldVal = ComparisonOperator;
                    this.comparisonOperator = value;
                    OnPropertyChanged("ComparisonOperator", oldVal, value);
                }
                else
                {
                    this.comparisonOperator = value;
                }
            }
        }

        public override string ToString()
        {
            // PropertyName comes from DataRuleInfo. For PropertyName "EndDate" and
            // PropertyToCompare "StartDate", the text is 'EndDate', then the operator's text, then
            // 'StartDate' 的值.
            return "'" + PropertyName + "'" +
                RuleInfoHelper.ComparisonTypeDiscrip[ComparisonOperator]
                + "'" + propertyToCompare + "' 的值";
        }

        /// <summary>
        /// Unlike PropertyAlias in ConstraintRuleInfo, this has no lazy creation. The getter
        /// returns null until a value is assigned, and the setter raises no notification.
        /// </summary>
        [XStreamOmitField]
        private MultilingualField targetPropertyAlias;
        /// <summary>
        /// 目标属性的别名
        /// </summary>
        public MultilingualField TargetPropertyAlias
        {
            get { return targetPropertyAlias; }
            set { targetPropertyAlias = value; }
        }
    }
}
