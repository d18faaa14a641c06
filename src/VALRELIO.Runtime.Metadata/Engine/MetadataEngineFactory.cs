using System;
using System.IO;
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.ModelTree.InternalTool;

namespace VALRELIO.Runtime.Metadata.Engine
{
    /// <summary>
    /// 运行时元数据引擎的入口
    /// </summary>
    public static class MetadataEngineFactory
    {
        private static IMetadataEngine engine;

        /// <summary>
        /// 当前运行时元数据引擎，<see cref="Init"/>之前为null
        /// </summary>
        public static IMetadataEngine Engine
        {
            get { return engine; }
        }

        /// <summary>
        /// 建立运行时元数据引擎：宿主程序目录下所有程序集内嵌的元数据，以及平台内置元数据
        /// </summary>
        public static void Init()
        {
            string[] assemblies = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll");
            CompositeMetadataContainer container = new CompositeMetadataContainer(typeof(RuntimeMetadataContainer).FullName,
                new RuntimeMetadataContainer(new AssemblyMetadataStorage(assemblies)), true);
            engine = new RuntimeMetadataEngine(container);
        }
    }
}
