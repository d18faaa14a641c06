using System.Xml;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.MetadataEngine.Engine.Serialization
{
    /// <summary>
    /// 序列化链：正在处理的元数据对象的XML文档及其上下文
    /// </summary>
    public interface ISerializationChain
    {
        /// <summary>
        /// 元数据对象的XML文档，处理器可以替换它
        /// </summary>
        XmlDocument Document { get; set; }

        /// <summary>
        /// 元数据对象所属的引擎，可以为null
        /// </summary>
        IMetadataEngine Engine { get; }

        string FullName { get; }

        RootObjectType RootObjectType { get; }
    }
}
