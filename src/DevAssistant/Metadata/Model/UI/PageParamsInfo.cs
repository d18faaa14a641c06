/*
 * Holds a page's input and output parameter lists as two separate MetadataList<ParameterInfo>
 * collections owned by this notifier; each list is built on first read of its property and reused
 * afterward, so neither getter returns null.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI{
    /// <summary>
    /// 参数信息。
    /// </summary>
    public class PageParamsInfo : ValueChangeNotifier
    {
        private MetadataList<ParameterInfo> inputParams;

        /// <summary>
        /// 获得输入参数集合。
        /// </summary>
        public MetadataList<ParameterInfo> InputParams
        {
            get
            {
                // The list name passed is the lower-case field name, unlike the property name.
                if (inputParams == null)
                    inputParams = new MetadataList<ParameterInfo>(this, "inputParams");

                return inputParams;
            }
        }

        private MetadataList<ParameterInfo> outputParams;

        /// <summary>
        /// 获得输出参数集合。
        /// </summary>
        public MetadataList<ParameterInfo> OutputParams
        {
            get
            {
                if (outputParams == null)
                    outputParams = new MetadataList<ParameterInfo>(this, "outputParams");

                return outputParams;
            }
        }
    }
}
