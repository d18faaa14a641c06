/*
 * Describes an aggregation rule: a calculated value made by applying Sum, Avg, Max or Min to one
 * property across the list reached through a link property, with an optional having filter. Its
 * setters only assign and raise no change events, unlike the inherited RuleInfo properties.
 * ToString turns the rule into a Chinese sentence, using the ToDisplayString extension for the
 * aggregation word. Any other AggregationType value makes ToString throw.
 */
using System;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Validation.Validators.EntityRule;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    /// <summary>
    /// 聚合字段
    /// </summary>
    [XStreamAlias("aggregationRule")]
    public class AggregationRuleInfo : CalculationRuleInfo, IAggregationRuleInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AggregationRuleInfo()
        {
        }

        /// <summary>
        /// 获取或者设置聚合方法
        /// </summary>
        public AggregationType AggregationType
        {
            get { return aggregationType; }
            set { aggregationType = value; }
        }

        /// <summary>
        /// 获取或设置having语句
        /// </summary>
        public string Having
        {
            get { return having; }
            set{ having=value; }
        }


        /// <summary>
        /// 获取或者设置被集计的属性名称
        /// </summary>
        [AggregationPropertyNameValidator]
        public string AggregationPropertyName
        {
            get { return aggregationPropertyName; }
            set { aggregationPropertyName = value; }
        }

        /// <summary>
        /// 获取或者设置关联属性的名称
        /// </summary>
        public string LinkPropertyName
        {
            get { return linkPropertyName; }
            set { linkPropertyName = value; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Example: link "Orders", no having, property "Amount", Sum gives
            // 从属性"Orders"关联的列表中，计算"Amount"属性的和.
            sb.AppendFormat("从属性\"{0}\"关联的列表中，", linkPropertyName);
            // A null or empty having leaves the filter clause out of the sentence.
            if (!String.IsNullOrEmpty(having))
            {
                sb.AppendFormat("按\"{0}\"过滤条件，", having);
            }
            sb.AppendFormat("计算\"{0}\"属性的", aggregationPropertyName);
            // This throws NotSupportedException when aggregationType is not one of the four
            // handled values.
            sb.Append(this.aggregationType.ToDisplayString());

            return sb.ToString();
        }

        private AggregationType aggregationType;


        private string linkPropertyName;

        private string aggregationPropertyName;
        

        private string having;


    }


    internal static class AggregationTypeExtensions
    {
        /// <summary>
        /// Only the four values listed are mapped to a display word. Any other value reaches the
        /// default branch and throws, so the error message names that value.
        /// </summary>
        public static string ToDisplayString(this AggregationType type)
        {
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
                    throw new NotSupportedException("不支持的枚举类型：" + type);
            }
        }
    }
}
