/*
 * A field of an IDataItem in a page's data context, pointing back to its DataItem and typing its
 * value with a DataType.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IDataFieldInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        DataItem DataItem { get; set; }
        DataType DataType { get; set; }

        /// <summary>
        /// 日期格式
        /// </summary>
        string DateFormat { get; set; }

        /// <summary>
        /// 是否允许取值为NULL
        /// </summary>
        bool AllowBlank { get; set; }

        /// <summary>
        /// 是否主键
        /// </summary>
        bool PrimaryKey { get; set; }
        /// <summary>
        /// 默认值
        /// </summary>
        string DefaultValue { get; set; }

        /// <summary>
        /// 取值的表达式
        /// </summary>
        string ValueExpression { get; set; }
        /// <summary>
        /// IsI18n, IsLinkProperty, IsCustomField and TrimBlank are independent flags; Length is a
        /// plain int with no range enforced here.
        /// </summary>
        bool IsI18n { get; set; }
        bool IsLinkProperty { get; set; }
        bool IsCustomField { get; set; }
        bool TrimBlank { get; set; }
        int Length { get; set; }
     
    }
}
