using System.Xml;

namespace VALRELIO.Runtime.Metadata.Engine
{
    /// <summary>
    /// 能提供元数据对象XML文档的元数据引擎
    /// </summary>
    public interface IMetadataEngine2 : IMetadataEngine
    {
        /// <summary>
        /// 获取元数据对象的XML文档，不存在时返回null
        /// </summary>
        XmlDocument TryGetObjectDocument(string fullName);
    }
}
