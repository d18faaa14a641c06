/*
 * Holds model tree configuration as plain data: a set of root names to hide and a set of tree
 * descriptions keyed by their TreeId. Both collections are private and read through array copies,
 * so callers change them only through the Add, Remove and Clear methods. ModelTreeConfig, by
 * contrast, exposes its filter list directly.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.ModelTree.Config;
using VALRELIO.Runtime.Metadata.ModelTree.Config.Filter;
using VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Packages;

namespace VALRELIO.Runtime.Metadata.ModelTree.Element
{
    /// <summary>
    /// 全局的配置对象
    /// 该对象用来定义从引擎中获取源数据限制条件。
    /// 当出现元数据无法加入模型树依次方式：
    /// 1. 包节点被过滤。
    /// 2. 元数据类型没有包含在配置中，忽略。
    /// 3. 元数据类型包含在配置中，包的优先级会大于元数据类型的过滤条件，因此有可能导致不应该被引入的元数据类型引入。
    /// 4. 元数据类型没有包含在配置中，并且没有包放行它，则该元数据类型被忽略，被包直接过滤。
    /// 
    /// 注：： 程序运行过程中配置文件可以进行动态调整。下次模型树数据时自动会适配。
    /// 
    /// 注： 程序中禁止直接操作modelTree文件夹下的配置类进行参数设置，这个地方和字符串意义差不多，字符串和一个对象不带任何方法。
    /// 仅提供序列化，反序列化，拷贝
    /// </summary>
    public class ModelTreesConfig
    {
        /// <summary>
        /// A HashSet keeps hidden roots unique; adding the same name twice stores it once.
        /// </summary>
        private HashSet<string> _hideRoots = new HashSet<string>();
        public string[] HideRoots
        {
            get 
            {
                // ToArray returns a copy, so editing the returned array does not change the
                // configuration.
                return this._hideRoots.ToArray();
            }
        }
        public void AddHideRoot(string hideRoot)
        {
            this._hideRoots.Add(hideRoot);
        }
        public void RemoveHideRoot(string hideRoot)
        {
            this._hideRoots.Remove(hideRoot);
        }
        public void ClearHideRoots()
        {
            this._hideRoots.Clear();
        }

        private Dictionary<string, ModelTreeConfig> _treeDescs = new Dictionary<string, ModelTreeConfig>();
        public ModelTreeConfig[] Trees
        {
            // Trees come back in the dictionary's enumeration order, as a new array on each read.
            get { return this._treeDescs.Values.ToArray(); }
        }

        public void AddTree(ModelTreeConfig tree)
        {
            // Assigning through the indexer replaces any tree already stored under the same TreeId
            // instead of throwing; a null TreeId throws ArgumentNullException.
            this._treeDescs[tree.TreeId] = tree;
        }

        public void RemoveTree(ModelTreeConfig tree)
        {
            // Removal goes by TreeId, so a stored tree with the same id is removed even if it is a
            // different instance.
            if (_treeDescs.ContainsKey(tree.TreeId))
            {
                _treeDescs.Remove(tree.TreeId);
            }
        }

        public void ClearTree()
        {
            this._treeDescs.Clear();
        }
    }

    /// <summary>
    /// 每个树的描述类
    /// </summary>
    public class ModelTreeConfig
    {
        private List<RootMetadataFilter> _nodeFilters = new List<RootMetadataFilter>();
        public List<RootMetadataFilter> MetadataFilters
        {
            get
            {
                // The live list is returned, so callers add and remove filters on it directly.
                return this._nodeFilters;
            }
        }
        public PackageNodeFilter PackageFilter { get; set; }

        public bool IncludeEmptyPackage { get; set; }

        public string TreeId { get; set; }

        public string Description { get; set; }
    }
}
