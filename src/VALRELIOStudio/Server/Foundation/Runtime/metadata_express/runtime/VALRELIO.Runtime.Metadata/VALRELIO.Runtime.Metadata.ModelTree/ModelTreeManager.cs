/*
 * Keeps every loaded model tree by id and serves cloned parts of them to callers. LoadInstance
 * builds the singleton lazily under a lock. It picks the file-based manager when the
 * ModelTree/TreeFiles folder exists under the business configuration directory, and the
 * config-based in-memory manager otherwise. The base constructor then calls the subclass Load,
 * which fills the table through Clear and AddTree. GetTreeNode returns clones instead of stored
 * nodes, so adding or removing children on the result leaves the stored trees unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;

using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Config;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Element;
using VALRELIO.Runtime.Metadata.ModelTree.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Serializer;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.ModelTree
{
    internal abstract class ModelTreeManager : IModelTreeManager
    {
        protected internal const string DIR_MODEL_TREE = "ModelTree";
        protected internal const string DIR_TREE_FILES = "TreeFiles";
        protected internal const string FILE_MODEL_TREE_CONFIG = "ModelTree.config";
        protected internal const string TREE_FILE_EXTENTION = "tree";

        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<ModelTreeManager>();
        public static ModelTreeManager _instance = null;
        private IDictionary<string, IModelTree> _modelTrees = new Dictionary<string, IModelTree>();

        public static ModelTreeManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    LoadInstance();
                }

                return _instance;
            }
        }

        private static object _syncObj = new object();
        /// <summary>
        /// Forces the singleton to be created eagerly, with creation and tree loading wrapped in
        /// debug trace log entries.
        /// </summary>
        internal static void Init()
        {
            long logHandler = logger.BeginWriteTraceLog(LogLevel.Debug, "开始初始化模块树");
            LoadInstance();
            logger.EndWriteTraceLog(logHandler, LogLevel.Debug, "完成初始化模块树");
        }

        private static ModelTreeManager LoadInstance()
        {
            // The unlocked check skips the lock once the instance exists. The check inside the
            // lock stops two first callers from each building a manager. The subclass is chosen
            // once at first creation, so a folder added later is not noticed.
            if (_instance == null)//双重锁定
            {
                lock (_syncObj)
                {
                    if (_instance == null)
                    {
                        string modelTreeDir = Path.Combine(VALRELIO.Runtime.Config.VALRELIOConfigurationManager.BizConfigDirectory, DIR_MODEL_TREE, DIR_TREE_FILES);
                        bool isDirectoryExisted = Directory.Exists(modelTreeDir);
                        //是否检索模块树目录
                        if (isDirectoryExisted)
                        {//如果存在模块树目录,以文件形式实现			 
                            _instance = new VALRELIO.Runtime.Metadata.ModelTree.Impl.FileModelTreeManager();
                        }
                        else
                        {//如果模块树目录不存在，在内存中实现模块树管理器
                            _instance = new VALRELIO.Runtime.Metadata.ModelTree.Impl.MemeryModelTreeManager();
                        }
                    }
                }
            }

            return _instance;
        }

        /// <summary>
        /// Load runs from the base constructor: after the field initializers of both classes, but
        /// before any subclass constructor body. The tree table therefore already exists when Load
        /// calls Clear and AddTree.
        /// </summary>
        protected internal ModelTreeManager()
        {
            this.Load();
        }

        protected internal abstract void Load();

        /// <summary>
        /// Trees with a null id are skipped, and a tree whose id is already present replaces the
        /// stored one; ids compare ordinally with case.
        /// </summary>
        protected internal void AddTree(params IModelTree[] trees)
        {
            foreach (IModelTree modelTree in trees)
            {
                if (modelTree.ModelTreeId != null)
                {
                    this._modelTrees[modelTree.ModelTreeId] = modelTree;
                }
            }
        }

        protected internal void RemoveTree(params IModelTree[] trees)
        {
            foreach (IModelTree modelTree in trees)
            {
                if (modelTree.ModelTreeId != null && this._modelTrees.ContainsKey(modelTree.ModelTreeId))
                {
                    this._modelTrees.Remove(modelTree.ModelTreeId);
                }
            }
        }

        protected internal void Clear()
        {
            this._modelTrees.Clear();
        }

        /// <summary>
        /// Returns an empty array for an unknown tree id. recursiveLevel counts the descendant
        /// levels to include; 0 is remapped to -1, which Clone treats as unlimited. With the
        /// default of 1 and no parentFullName, each root comes back with its direct children, and
        /// those children carry none of their own.
        /// </summary>
        public ModelTreeNode[] GetTreeNode(string treeId, string parentFullName, int recursiveLevel = 1)
        {
            IModelTree tree = null;
            if (!this._modelTrees.TryGetValue(treeId, out tree))
            {
                return new ModelTreeNode[0];
            }
            IModelTreeNode[] nodes = tree.Nodes;
            if (recursiveLevel == 0)
            {//0表示所有层级
                recursiveLevel = -1;
            }
            if (string.IsNullOrEmpty(parentFullName))
            {
                List<ModelTreeNode> clones = new List<ModelTreeNode>();
                foreach (var n in nodes)
                {
                    // Stored nodes must be ModelTreeNode instances; the cast throws
                    // InvalidCastException otherwise.
                    var node = (ModelTreeNode)n;
                    clones.Add(node.Clone(false, true, recursiveLevel));
                }
                return clones.ToArray();
            }

            return FindAndCloneChildren(parentFullName, nodes, recursiveLevel);
        }

        IModelTreeNode[] IModelTreeManager.GetTreeNode(string treeId, string parentFullName, int recursiveLevel = 1)
        {
            return GetTreeNode(treeId, parentFullName, recursiveLevel);
        }

        /// <summary>
        /// Searches by full-name prefix. A node whose FullName plus a dot starts parentFullName is
        /// descended into, and a node whose FullName equals it contributes its cloned children. For
        /// example, for A.B.C under a root A, the search passes through A and returns the children
        /// of A.B.C. Matches in several branches are concatenated.
        /// </summary>
        private static ModelTreeNode[] FindAndCloneChildren(string parentFullName, IModelTreeNode[] nodes, int recursiveLevel)
        {
            List<ModelTreeNode> clones = new List<ModelTreeNode>();
            foreach (var n in nodes)
            {
                var node = (ModelTreeNode)n;
                //根据完全名称是否相等
                if (parentFullName == node.FullName)
                {
                    // The matched node is cloned with its children to the requested depth and only
                    // those children are returned, so recursiveLevel 1 yields the children without
                    // grandchildren. Each returned child keeps Parent pointing at the discarded
                    // clone.
                    var clone = node.Clone(false, true, recursiveLevel);
                    clones.AddRange(clone.Children);
                }
                else if (parentFullName.StartsWith(node.FullName + "."))
                {//本身不匹配前缀规则，特殊处理下。可能是二级包的情况，一级包不在节点范围内
                    clones.AddRange(FindAndCloneChildren(parentFullName, node.Children, recursiveLevel));
                }
            }

            return clones.ToArray();
        }
    }
}
