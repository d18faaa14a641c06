/*
 * Entry points for three jobs: building model trees from a tree configuration and a metadata
 * engine, generating tree files, and loading tree files from a folder. The three public
 * CreateModelTree overloads differ only in where the configuration comes from: a file path, an XML
 * string or a stream. Each one parses its source with the shared parser instance and passes the
 * result to one private method that runs the builder against the engine. Loading does not use an
 * engine at all; it deserializes every file with a .tree extension found in the given folder.
 */
using System.Collections.Generic;
using System.IO;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.ModelTree.Builder;
using VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Config;
using VALRELIO.Runtime.Metadata.ModelTree.Element;
using VALRELIO.Runtime.Metadata.ModelTree.Serializer;

namespace VALRELIO.Runtime.Metadata.ModelTree.InternalTool
{
    /// <summary>
    /// ModelTreeInternalTool 工具类，用于生成和加载模型树
    /// </summary>
    public class ModelTreeInternalTool
    {
        /// <summary>
        /// 创建模型树
        /// </summary>
        /// <param name="modelTreeConfigFile">模型树文件夹配置文件完全限定名</param>
        /// <param name="engine">元数据引擎</param>
        /// <param name="externalFilter">添加到此方法来源〉的外部模型节点过滤器</param> 
        /// <returns>模型树节点数组</returns>
        public static IModelTree[] CreateModelTree(string modelTreeConfigFile, IMetadataEngine engine, Accept externalFilter = null)
        {
            var config = ModelTreeConfigParser.Instance.Parse(modelTreeConfigFile);
            return CreateModelTree(config, engine, externalFilter);
        }
        public static IModelTree[] CreateModelTreeByXmlString(string xmlString, IMetadataEngine engine, Accept externalFilter = null)
        {
            var config = ModelTreeConfigParser.Instance.ParseByXmlString(xmlString);
            return CreateModelTree(config, engine, externalFilter);
        }
        public static IModelTree[] CreateModelTree(Stream inStream, IMetadataEngine engine, Accept externalFilter = null)
        {
            var config = ModelTreeConfigParser.Instance.ParseByStream(inStream);
            return CreateModelTree(config, engine, externalFilter);
        }

        private static IModelTree[] CreateModelTree(ModelTreesConfig config, IMetadataEngine engine, Accept externalFilter)
        {
            // The optional external filter goes to the builder unchanged, null included.
            var builder = new ModelTreeBuilder(config, externalFilter);
            var treeNodes = builder.BuildTree(engine);
            return treeNodes;
        }

        /// <summary>
        /// 通过模型树草稿生成模型树文件，并以相应地存放到目标文件夹中
        /// </summary>
        /// <param name="modeltreeConfigFile">模型树文件夹配置文件完全限定名</param>
        /// <param name="generateDestFolder">生成模型树文件的指定的目录</param>
        /// <param name="metadataDllFolders">元数据　dll 所在目录集合</param>
        public static void GenerateModelTreeFiles(string modeltreeConfigFile, string generateDestFolder, params string[] metadataDllFolders)
        {
            // Each call creates a new generator instance, and the metadata folders are passed on
            // as given, possibly empty.
            var generator = new ModelTreeGenerator();
            generator.Generate(modeltreeConfigFile, generateDestFolder, metadataDllFolders);
        }

        /// <summary>
        /// 根据模型树文件目录加载模型
        /// </summary>
        /// <param name="recursive">是否递归加载目录结构</param>
        /// <param name="modelTreeFolder">模型树文件目录</param>
        /// <returns>模型树</returns>
        public static IModelTree[] LoadModelTree(string modelTreeFolder, bool recursive = false)
        {
            var modelTrees = new List<IModelTree>();

            string[] files = null;
            // A recursive search lists every file in all subdirectories with the "*" pattern;
            // otherwise only files directly inside the folder are listed.
            if (recursive)
            {
                files = Directory.GetFiles(modelTreeFolder, "*", SearchOption.AllDirectories);
            }
            else
            {
                files = Directory.GetFiles(modelTreeFolder);
            }
            foreach (var file in files)
            {
                // 不是模型树文件，跳过
                if(!string.Equals(Path.GetExtension(file),".tree", System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Each tree file becomes one entry in the result, in the order Directory.GetFiles
                // returned the names; that order is not guaranteed to be sorted.
                var modelTree = ModelTreeSerializer.Instance.DeserializeFromFile(file);
                modelTrees.Add(modelTree);
            }

            // An empty folder, or one with no .tree files, yields an empty array rather than null.
            return modelTrees.ToArray();
        }
    }
}
