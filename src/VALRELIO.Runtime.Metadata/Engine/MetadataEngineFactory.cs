/*
 * Holds the process-wide runtime metadata engine and builds it. The composite resolves a full name
 * in this order: objects embedded in the DLLs of the application base directory, then the
 * platform's built-in metadata, then the dynamic container.
 */
using System;
using System.IO;
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent;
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
        /// 建立运行时元数据引擎：宿主程序目录下所有程序集内嵌的元数据、平台内置元数据，以及数据库中的动态业务组件
        /// </summary>
        public static void Init()
        {
            // Only the top level of the base directory is searched; DLLs in subfolders are not
            // read.
            string[] assemblies = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll");
            CompositeMetadataContainer container = new CompositeMetadataContainer(typeof(RuntimeMetadataContainer).FullName,
                new RuntimeMetadataContainer(new AssemblyMetadataStorage(assemblies)), true);
            DynamicMetadataContainer dynamicContainer = new DynamicMetadataContainer(new DynamicMetadataStorage());
            dynamicContainer.Refresh();
            container.AddContainer(typeof(DynamicMetadataContainer).FullName, dynamicContainer);
            // Creating the engine assigns it to the composite, which passes it to all three
            // containers; each call to Init replaces the previous engine.
            engine = new RuntimeMetadataEngine(container);
        }
    }
}
