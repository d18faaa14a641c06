/*
 * Describes an aggregation rule that computes an aggregate of one property over the list linked
 * through another property, optionally filtered by a Having condition. Each setter raises
 * OnPropertyChanged with the old and new values when notification is on. ToString builds a Chinese
 * description from the link property, the optional filter and the aggregated property. It ends
 * with the word that ToDisplayString maps from the aggregation type.
 */
using System;
using System.Text;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 聚合运算的元数据定义
    /// </summary>
    [XStreamAlias("uiAggregationRule")]
    public class AggregationRuleInfo : CalculationRuleInfo, IAggregationRuleInfo
    {
        private string having;


        /// <summary>
        /// Reads the fields directly, and a null name formats as empty text inside the quotes. For
        /// LinkPropertyName "Lines", an empty Having, AggregationPropertyName "Amount" and Sum, the
        /// result is 从属性"Lines"关联的列表中，计算"Amount"属性的和.
        /// </summary>
        public override string ToString()
        {
            StringBuilder toString = new StringBuilder();

            toString.AppendFormat("从属性\"{0}\"关联的列表中，", linkPropertyName);
            // The filter clause is added only when Having is neither null nor empty.
            if (!string.IsNullOrEmpty(having))
            {
                toString.AppendFormat("按\"{0}\"过滤条件，", this.having);
            }
            toString.AppendFormat("计算\"{0}\"属性的", this.aggregationPropertyName);
            // ToDisplayString throws NotSupportedException for any aggregation type other than the
            // four it maps, so ToString fails for such a value.
            toString.Append(aggregationType.ToDisplayString());
            return toString.ToString();
        }
        public string Having
        {
            get
            {
                return having;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String oldVal = Having;
                    this.having = value;
                    OnPropertyChanged("Having", oldVal, value);
                }
                else
                {
                    this.having = value;
                }
            }
        }

        private AggregationType aggregationType;

        /// <summary>
        /// 运算类型
        /// </summary>
        public AggregationType AggregationType
        {
            get
            {
                return aggregationType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    AggregationType oldVal = this.AggregationType;
                    this.aggregationType = value;
                    OnPropertyChanged("AggregationType", oldVal, value);
                }
                else
                {
                    this.aggregationType = value;
                }
            }
        }

        private string aggregationPropertyName;

        /// <summary>
        /// 被聚合计算的属性名称
        /// </summary>
        public string AggregationPropertyName
        {
            get 
            {
                return aggregationPropertyName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String oldVal = AggregationPropertyName;
                    this.aggregationPropertyName = value;
                    OnPropertyChanged("AggregationPropertyName", oldVal, value);
                }
                else
                {
                    this.aggregationPropertyName = value;
                }
            }
        }

        private string linkPropertyName;
        /// <summary>
        /// 引用集合的属性名称
        /// </summary>
        public string LinkPropertyName
        {
            get 
            {
                return linkPropertyName;
            }
            set 
            {
                if (NotifyEnabled)
                {
                    String oldVal = LinkPropertyName;
                    this.linkPropertyName = value;
                    OnPropertyChanged("LinkPropertyName", oldVal, value);
                }
                else
                {
                    this.linkPropertyName = value;
                }
            }
        }

        /// <summary>
        /// 获取规则名称
        /// </summary>
        public override string RuleTypeName
        {
            // This fixed label satisfies the abstract RuleTypeName declared in DataRuleInfo.
            get { return "聚合计算"; }
        }

        
    }

    /// <summary>
    /// AggregationType类型的扩展
    /// </summary>
    internal static class AggregationTypeExtensions
    {
        /// <summary>
        /// 扩展类型AggregationType
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ToDisplayString(this AggregationType type)
        {
            // Internal, so only code in this assembly, such as AggregationRuleInfo.ToString, can
            // call it. It maps Sum, Avg, Max and Min each to its Chinese word.
            switch (type)
            {
                case AggregationType.Sum:
                    return "和";
                case AggregationType.Avg:
                    return "平均值";
                case AggregationType.Max:
                    return "最大值";
                case AggregationType.Min:
                    return "最小值";
                default:
                    // Any other value, including an undefined number cast to the enum, throws with
                    // that value appended to the message.
                    throw new NotSupportedException("不支持的枚举类型：" + type);
            }
        }
    }
}
