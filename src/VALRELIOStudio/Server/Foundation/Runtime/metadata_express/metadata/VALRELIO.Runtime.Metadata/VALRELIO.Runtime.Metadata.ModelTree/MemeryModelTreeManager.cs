/*
 * Builds the manager's trees from the ModelTree.config file under the business configuration
 * directory. Load empties the tree table, parses the file into tree configurations and lets
 * ModelTreeBuilder construct the trees against the shared metadata engine, then registers each
 * one. When the file is absent the manager stays empty.
 */
using System.IO;

using VALRELIO.Runtime.Config;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Element;
using VALRELIO.Runtime.Metadata.ModelTree.Serializer;
using VALRELIO.Runtime.Metadata.Engine;


namespace VALRELIO.Runtime.Metadata.ModelTree.Impl
{
    internal class MemeryModelTreeManager : ModelTreeManager
    {
        protected internal override void Load()
        {
            string modelTreeDir = Path.Combine(VALRELIO.Runtime.Config.VALRELIOConfigurationManager.BizConfigDirectory, DIR_MODEL_TREE, FILE_MODEL_TREE_CONFIG);
            this.Clear();
            if (!File.Exists(modelTreeDir) )
            {
                return;
            }

            ModelTreesConfig modelTreeStructs = ModelTreeConfigParser.Instance.Parse(modelTreeDir);
            ModelTreeBuilder builder = new ModelTreeBuilder(modelTreeStructs, null);
            var trees = builder.TryBuildTree(MetadataEngineFactory.Engine);
            foreach (var modelTree in trees)
            {
                this.AddTree(
                    modelTree);
            }
        }
    }
}
