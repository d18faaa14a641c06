/*
 * Fills the manager from serialized tree files. Load empties the tree table, then deserializes
 * each file with the tree extension, matched ignoring case, that lies directly in the
 * ModelTree/TreeFiles folder under the business configuration directory. Each tree is then
 * registered. A missing folder leaves the manager empty, and a later file with an already used
 * tree id replaces the earlier tree.
 */
using System;
using System.IO;

using VALRELIO.Runtime.Config;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Serializer;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.ModelTree.Impl
{
    internal class FileModelTreeManager : ModelTreeManager
    {
        protected internal override void Load()
        {
            string modelTreeDir = Path.Combine(VALRELIO.Runtime.Config.VALRELIOConfigurationManager.BizConfigDirectory,DIR_MODEL_TREE, DIR_TREE_FILES);
            this.Clear();
            if (!Directory.Exists(modelTreeDir))
            {
                return;
            }

            var files = Directory.GetFiles(modelTreeDir);
            foreach (var file in files)
            {
                if (string.Equals(Path.GetExtension(file), "." + TREE_FILE_EXTENTION, StringComparison.OrdinalIgnoreCase))
                {
                    var model = ModelTreeSerializer.Instance.DeserializeFromFile(file);
                    this.AddTree(model);
                }
            }
        }
    }
}
