/*
 * Describes a function as metadata whose content here is a parameter list, created on first read
 * with this object as owner under the name "params".
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 函数元数据
    /// </summary>
    [XStreamAlias("functionInfo")]
    public class FunctionInfo : AbstractMetadataObject
    {
        private MetadataList<ParameterInfo> @params;

        /// <summary>
        /// 获得作为函数参数的元数据
        /// </summary>
        public MetadataList<ParameterInfo> Params
        {
            get
            {
                // After the first read, later reads return the same list instance.
                if (@params == null)
                {
                    @params = new MetadataList<ParameterInfo>(this, "params");
                }
                return @params;
            }
        }

    }
}
