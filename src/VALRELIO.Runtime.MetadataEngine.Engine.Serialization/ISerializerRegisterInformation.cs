/*
 * Declares what metadata serialization needs registered: XStream converters, a settable chain of
 * serialization sinks, a map from alias to serializable type, and the runtime module tree manager.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.ModelTree;
using XStream.Core;

namespace VALRELIO.Runtime.MetadataEngine.Engine.Serialization
{
    /// <summary>
    /// 元数据序列化的注册信息：转换器、序列化链上的处理器和可序列化的类型（按别名）
    /// </summary>
    public interface ISerializerRegisterInformation
    {
        IConverter[] Converters { get; }

        ISerializationSink[] SerializationSinks { get; set; }

        IDictionary<string, Type> SerializeObjectTypes { get; }

        /// <summary>
        /// 运行时的模块树
        /// </summary>
        IModelTreeManager ModelTreeManager { get; }
    }
}
