/*
 * Assembles the fixed serialization setup for metadata: a set of converters, an ordered pair of
 * sinks, and a table that maps aliases to types, built from attributes. Everything is created once
 * in the constructor and exposed through getters; only the sink array can be replaced afterwards.
 * The alias table comes from scanning the executing assembly, so it registers only types in that
 * assembly that carry XStreamAliasAttribute.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Utils;
using System.Reflection;
using XStream.Core;
using VALRELIO.Runtime.MetadataEngine.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Metadata.Model.DiffProcessor;
using VALRELIO.Runtime.Metadata.ModelTree;

namespace VALRELIO.Runtime.Metadata
{
    /// <summary>
    ///  元数据序列化注册信息
    /// </summary>
    internal class MetadataSerializerRegisterInformation : ISerializerRegisterInformation
    {
        private IConverter[] _converters;
        private ISerializationSink[] _serializationSinks;
        private IDictionary<string, Type> _serializeObjectTypes;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MetadataSerializerRegisterInformation()
        {
            _converters = new IConverter[] { 
                new VALRELIO.Runtime.Metadata.Converters.HeaderRowConverter(),
                new VALRELIO.Runtime.Metadata.Converters.ComponentPropertyConverter(),
                new VALRELIO.Runtime.Metadata.Converters.MultilingualFieldConverter(),
                new VALRELIO.Runtime.Metadata.Converters.ExtendDataListConverter(),
                new VALRELIO.Runtime.Metadata.Converters.NotifierListConverter(typeof (VALRELIO.Runtime.Metadata.Model.MetadataList<>)),
                new VALRELIO.Runtime.Metadata.Converters.NotifierListConverter(typeof(VALRELIO.Runtime.Metadata.Model.NoKeyNotifierList<>)),
                new VALRELIO.Runtime.Metadata.Converters.XmlBooleanConverter(),
                new VALRELIO.Runtime.Metadata.Converters.MetadataObjectConverter(), 
                new VALRELIO.Runtime.Metadata.Converters.MultilingualDictionaryConverter()
            };

            // UISerializationSink is listed ahead of MetadataSerializationSink; it writes the
            // merged page document back into chain.Document, so a sink that runs after it sees the
            // merged result rather than the child page alone.
            _serializationSinks = new ISerializationSink[] { 
                new UISerializationSink(), 
                new MetadataSerializationSink()  // 新的增量序列化机制
            };

            _serializeObjectTypes = new Dictionary<string, Type>();
            Assembly executing = Assembly.GetExecutingAssembly();

            // Every type found with the attribute is passed to the callback together with its
            // attribute, and the callback records the type under the attribute's Alias.
            RuntimeResolver.ResolveRuntimeTypes(executing, new RuntimeResolver.IfDefinedAttributeThenDoAction<XStreamAliasAttribute>(
                (Type t, XStreamAliasAttribute attr) =>
                {
                    // Dictionary.Add throws ArgumentException when two types declare the same
                    // alias, so the constructor fails rather than silently keeping one of them.
                    _serializeObjectTypes.Add(attr.Alias, t);
                }));
        }

        /// <summary>
        /// 获取序列化转换器
        /// </summary>
        public IConverter[] Converters
        {
            get { return _converters; }
        }

        /// <summary>
        /// 获取序列化sink
        /// </summary>
        public ISerializationSink[] SerializationSinks
        {
            get { return _serializationSinks; }
            set { _serializationSinks = value; }
        }

        /// <summary>
        /// 获取可序列化的类型以及别名
        /// </summary>
        public IDictionary<string, Type> SerializeObjectTypes
        {
            get { return _serializeObjectTypes; }
        }

        public IModelTreeManager ModelTreeManager
        {
            // Returns the shared ModelTreeManager.Instance on every call instead of holding a
            // reference of its own.
            get { return VALRELIO.Runtime.Metadata.ModelTree.ModelTreeManager.Instance; }
        }
    }
}
