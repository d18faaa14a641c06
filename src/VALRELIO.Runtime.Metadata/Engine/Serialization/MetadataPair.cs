/*
 * Keeps a loaded root metadata object together with its XML document. Name and type are read from
 * the object, and SetEngine and AfterLoad are forwarded to it. RuntimeMetadataContainer calls
 * SetEngine before caching a pair and AfterLoad after. MetadataSerializer.Deserialize sets
 * Document to the chain-processed XML.
 */
using System.Xml;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Serialization
{
    /// <summary>
    /// 根元数据对象及其XML文档
    /// </summary>
    public class MetadataPair
    {
        private readonly IRootMetadataObject metadataObject;

        public MetadataPair(IRootMetadataObject metadataObject)
        {
            this.metadataObject = metadataObject;
        }

        public IRootMetadataObject MetadataObject
        {
            get { return this.metadataObject; }
        }

        public string FullName
        {
            get { return this.metadataObject.FullName; }
        }

        public RootObjectType ObjectType
        {
            get { return this.metadataObject.ObjectType; }
        }

        /// <summary>
        /// 元数据对象的XML文档（经过序列化链处理后的文档）
        /// </summary>
        public XmlDocument Document { get; set; }

        public void SetEngine(IMetadataEngine engine)
        {
            this.metadataObject.Engine = engine;
        }

        public void AfterLoad()
        {
            this.metadataObject.AfterLoad();
        }
    }
}
