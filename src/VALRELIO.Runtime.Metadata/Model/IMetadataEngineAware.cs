using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 知道所属元数据引擎的对象
    /// </summary>
    public interface IMetadataEngineAware
    {
        /// <summary>
        /// 元数据引擎
        /// </summary>
        IMetadataEngine Engine { get; set; }
    }
}
