/*
 * A single shared serializer that turns metadata objects into XML and back through an XStream
 * marshaller configured from MetadataSerializerRegisterInformation. Writing a root metadata object
 * passes the marshalled document through each sink's Serialize in registration order. Reading a
 * stored root object passes the loaded document through each sink's Deserialize in the same order
 * before the object is built. Sinks share one chain object and may replace its document, so the
 * result is whatever document the last sink leaves. The plain DeserializeObject overloads skip the
 * sinks.
 */
using System.IO;
using System.Xml;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.MetadataEngine.Engine.Serialization;
using XStream.Core;

namespace VALRELIO.Runtime.Metadata.Engine.Serialization
{
    /// <summary>
    /// 元数据序列化器：元数据对象与XML之间的转换。
    /// 转换器、别名和序列化链上的处理器取自<see cref="MetadataSerializerRegisterInformation"/>；
    /// 根元数据对象的文档在写出之后、读入之前经过序列化链（页面继承、定制元数据的合并与拆分）
    /// </summary>
    public class MetadataSerializer
    {
        /// <summary>
        /// Created once when the type is initialized; the private constructor allows no other
        /// instance.
        /// </summary>
        private static readonly MetadataSerializer instance = new MetadataSerializer();

        private readonly ISerializerRegisterInformation registerInformation;
        private readonly XStreamMarshaller marshaller;

        private MetadataSerializer()
        {
            this.registerInformation = new MetadataSerializerRegisterInformation();
            this.marshaller = new XStreamMarshaller();
            // Fields marked with XStreamOmitFieldAttribute are neither written nor read.
            this.marshaller.OmitFieldPredicate = field => field.IsDefined(typeof(XStreamOmitFieldAttribute), false);
            this.marshaller.Register(this.registerInformation.Converters);
            this.marshaller.Alias(this.registerInformation.SerializeObjectTypes);
            // In XML, the root object's namespace_Field field appears as an element named
            // namespace.
            this.marshaller.AliasField("namespace", typeof(AbstractRootMetadataObject), "namespace_Field");
        }

        public static MetadataSerializer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 序列化的注册信息，其中有运行时的模块树
        /// </summary>
        public ISerializerRegisterInformation RegisterInformation
        {
            get { return this.registerInformation; }
        }

        /// <summary>
        /// 将对象写为XML文本
        /// </summary>
        public string SerializeObject(object obj)
        {
            // A root object's text is taken after the sinks have processed its document.
            return this.Serialize(obj).OuterXml;
        }

        /// <summary>
        /// 将对象写为XML文档到流中（UTF-8）
        /// </summary>
        public void SerializeObject(object obj, Stream stream)
        {
            this.Serialize(obj).Save(stream);
        }

        /// <summary>
        /// 从XML文本读出对象
        /// </summary>
        public object DeserializeObject(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            // There is no serialization chain on this path, so the sinks do not run.
            return this.marshaller.FromXml(document);
        }

        /// <summary>
        /// 从流中的XML文档读出对象
        /// </summary>
        public object DeserializeObject(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            return this.marshaller.FromXml(document);
        }

        /// <summary>
        /// 读出存储中的根元数据对象：文档先经过序列化链，再转换为对象
        /// </summary>
        public MetadataPair Deserialize(Stream stream, string fullName, RootObjectType objectType, IMetadataEngine engine)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            // The chain carries the document together with the engine, full name and object type
            // for the sinks.
            SerializationChain chain = new SerializationChain(document, engine, fullName, objectType);
            foreach (ISerializationSink sink in this.registerInformation.SerializationSinks)
            {
                sink.Deserialize(chain);
            }
            // Reads chain.Document rather than the loaded document, because a sink may have
            // replaced it.
            IRootMetadataObject rootObject = (IRootMetadataObject)this.marshaller.FromXml(chain.Document);
            MetadataPair pair = new MetadataPair(rootObject);
            pair.Document = chain.Document;
            return pair;
        }

        /// <summary>
        /// 写出对象的文档；根元数据对象的文档再经过序列化链（由其所属引擎处理继承与定制）
        /// </summary>
        private XmlDocument Serialize(object obj)
        {
            XmlDocument document = this.marshaller.ToXmlDocument(obj);
            IRootMetadataObject rootObject = obj as IRootMetadataObject;
            // An object that is not a root metadata object skips the chain.
            if (rootObject == null)
            {
                return document;
            }
            // The chain uses the object's own engine, full name and type.
            SerializationChain chain = new SerializationChain(document, rootObject.Engine, rootObject.FullName, rootObject.ObjectType);
            foreach (ISerializationSink sink in this.registerInformation.SerializationSinks)
            {
                sink.Serialize(chain);
            }
            return chain.Document;
        }

        private sealed class SerializationChain : ISerializationChain
        {
            public SerializationChain(XmlDocument document, IMetadataEngine engine, string fullName, RootObjectType rootObjectType)
            {
                this.Document = document;
                this.Engine = engine;
                this.FullName = fullName;
                this.RootObjectType = rootObjectType;
            }

            /// <summary>
            /// Settable so that a sink can swap in a new document for the next sink and for the
            /// caller.
            /// </summary>
            public XmlDocument Document { get; set; }

            public IMetadataEngine Engine { get; private set; }

            public string FullName { get; private set; }

            public RootObjectType RootObjectType { get; private set; }
        }
    }
}
