/*
 * Builds model trees from a configuration file and the metadata found in assembly folders, then
 * writes each tree to its own file. Generate checks its arguments, parses the configuration and
 * creates a runtime metadata engine over every DLL under the given folders. It then asks
 * ModelTreeBuilder for the trees and serializes each one to "<ModelTreeId>.tree" in the
 * destination folder. CreateEngine and GetMetadataAsms only serve that path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VALRELIO.Runtime.Metadata.ModelTree.Serializer;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.ModelTree.Builder;
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Element;

namespace VALRELIO.Runtime.Metadata.ModelTree.InternalTool
{
    internal class ModelTreeGenerator
    {
        internal void Generate(String modeltreeConfigFile,
            String generateDestFolder, params String[] metadataDllFolders)
        {
            // An empty folder list is rejected the same way as an empty path.
            if (String.IsNullOrEmpty(generateDestFolder)
                || String.IsNullOrEmpty(modeltreeConfigFile)
                || metadataDllFolders.Length == 0)
            {
                throw new ArgumentNullException("The argument(generateDestFolder、generateDestFolde、metadataDllFolders) must not be null.");
            }
            if (!File.Exists(modeltreeConfigFile))
            {
                throw new FileNotFoundException("The modeltreeConfigFile Could not be found.",
                                                modeltreeConfigFile);
            }

            ModelTreesConfig modelConfig
                = ModelTreeConfigParser.Instance.Parse(modeltreeConfigFile);
            // A null parse result is treated as an unreadable configuration file.
            if (modelConfig == null)
            {
                throw new ArgumentException("Could not parse modeltreeConfigFile!" + modeltreeConfigFile);
            }

            AbstractMetadataEngine engine = CreateEngine(metadataDllFolders);
            // The builder gets the parsed configuration; its second argument is passed as null.
            ModelTreeBuilder builder = new ModelTreeBuilder(modelConfig, null);

            // The trees are built before the destination folder is checked, so an empty result
            // still creates the folder but writes no files.
            IModelTree[] modelTrees = builder.TryBuildTree(engine);

            if (!Directory.Exists(generateDestFolder))
            {
                Directory.CreateDirectory(generateDestFolder);
            }

            foreach (IModelTree modelTree in modelTrees)
            {
                // Example: a tree with id Sales becomes <dest>/Sales.tree, and an existing file of
                // that name is replaced because the serializer opens it with FileMode.Create.
                String xmlFileName = modelTree.ModelTreeId + ".tree";
                String destfile = Path.Combine(generateDestFolder, xmlFileName);                                
                ModelTreeSerializer.Instance.Serialize(modelTree, destfile);
            }
        }
        private AbstractMetadataEngine CreateEngine(String[] metadataDllFolders)
        {
            string[] metadataAsms = GetMetadataAsms(metadataDllFolders);

            // All collected DLL paths feed one assembly storage, wrapped in a runtime container
            // that the composite holds under the container type's full name.
            IMetadataStorage rstorage = new AssemblyMetadataStorage(metadataAsms);
            CompositeMetadataContainer mainContainer
                = new CompositeMetadataContainer(typeof(RuntimeMetadataContainer).FullName,
                    new RuntimeMetadataContainer(rstorage), true);

            AbstractMetadataEngine engine = new RuntimeMetadataEngine(mainContainer);
            return engine;
        }
        private string[] GetMetadataAsms(string[] metadataDllFolders)
        {
            List<string> assemblies = new List<string>();

            foreach (string folder in metadataDllFolders)
            {
                // Missing folders are skipped. AllDirectories includes subfolders, so nested or
                // repeated folders add the same path more than once.
                if (Directory.Exists(folder))
                {
                    string[] files
                        = Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories);

                    foreach (string file in files)
                    {
                        assemblies.Add(file);
                    }
                }
            }

            return assemblies.ToArray();
        }
    }
}
