namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IFormFieldInfo : IBaseField,IOrderComponent
    {
        /// <summary>
        /// 占用的列数
        /// </summary>
        int ColSpan { get; set; }

        /// <summary>
        /// 占用的行数
        /// </summary>
        int RowSpan { get; set; }

        /// <summary>
        /// 字段顺序
        /// </summary>
        int Order { get; set; }

        /// <summary>
        /// 是否隐藏
        /// </summary>
        bool Hidden { get; set; }

        bool IsInGrid { get; set; }
    }
}
