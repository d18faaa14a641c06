namespace VALRELIO.Runtime.MetadataEngine.Engine.Serialization
{
    /// <summary>
    /// 序列化链上的处理器：在元数据对象写出之后（Serialize）或读入之前（Deserialize）处理其XML文档
    /// </summary>
    public interface ISerializationSink
    {
        void Serialize(ISerializationChain chain);

        void Deserialize(ISerializationChain chain);
    }
}
