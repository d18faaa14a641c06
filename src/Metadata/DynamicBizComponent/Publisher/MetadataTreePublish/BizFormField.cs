using System;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务输入字段类型枚举
    /// </summary>
    public enum BizDataType
    {
        /// <summary>
        /// 字串
        /// </summary>
        Text,

        /// <summary>
        /// 日期
        /// </summary>
        Date,

        /// <summary>
        /// 小数
        /// </summary>
        Decimal,

        /// <summary>
        /// 整数
        /// </summary>
        Integer,

        /// <summary>
        /// 数量
        /// </summary>
        Quantity,

        /// <summary>
        /// 价格
        /// </summary>
        Price,

        /// <summary>
        /// 金额
        /// </summary>
        Amount,

        /// <summary>
        /// 布尔
        /// </summary>
        Bool,

        /// <summary>
        /// 备注
        /// </summary>
        Remark,

        /// <summary>
        /// 时间
        /// </summary>
        Time,

        /// <summary>
        /// 图片
        /// </summary>
        Photo,

        /// <summary>
        /// 二进制
        /// </summary>
        BinaryBlob
    }
}
