using System.Globalization;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    public abstract class MetadataBuilder
    {
        /// <summary>
        /// 设置名称
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="alias"> </param>
        public abstract void SetAlias(CultureInfo culture, string alias);

        /// <summary>
        /// 设置描述
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="desc"> </param>
        public abstract void SetDescription(CultureInfo culture, string desc);

        /// <summary>
        /// 获取扩展属性字典
        /// </summary>
        public abstract IExtendDataList ExtData { get; }
   }
}
