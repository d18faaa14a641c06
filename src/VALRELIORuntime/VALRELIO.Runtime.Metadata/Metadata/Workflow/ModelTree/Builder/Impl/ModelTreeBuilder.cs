/*
 * Builds one model tree per configured tree from the metadata engine. AppendPackageNodes first
 * collects package entries from package-type root objects and filters them per tree. It also fills
 * _rejectPackageNamesTree, which the later metadata visit reads, so it must run first.
 * TryBuildTree then visits root metadata of each filter's type and passes the matching top-level
 * package node to the node builder, or adds the built node at top level. BuildTreeStruct then
 * nests package nodes by dotted name, and empty packages are pruned unless the tree config keeps
 * them. BuildTree wraps TryBuildTree and throws when nothing was built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Model.Packages;
using VALRELIO.Runtime.Metadata.ModelTree.Element;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.ModelTree.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Builder;

namespace VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl
{
    /// <summary>
    /// 元数据模型的模型树构造器的默认实现
    /// 该构造器接受元数据引擎对象,扫描引擎中所有的元数据及包信息,然后根据配置对象构造模型树数据结构
    /// </summary>
    internal class ModelTreeBuilder : IModelTreeBuilder
    {
        /// <summary>
        /// Supplies the tree list (Trees) and the case-insensitive HideRoots names used by
        /// IsHideRoot.
        /// </summary>
        private ModelTreesConfig _treeConfig; 
        /// <summary>
        /// Optional predicate applied in both engine visits; when null, no extra filtering happens.
        /// </summary>
        private Accept _externalFilter;
        /// <summary>
        /// Per tree, the full package names its package filter rejected; created and filled by
        /// AppendPackageNodes and null until it has run.
        /// </summary>
        private Dictionary<ModelTreeConfig, HashSet<string>> _rejectPackageNamesTree;

        #region  public methods.

        /// <summary>
        /// 构造器构造函数
        /// </summary>
        /// <param name="treeConfig">构造配置信息,包括各种形式过滤器对象</param>
        internal ModelTreeBuilder(ModelTreesConfig treeConfig, Accept externalFilter = null)
        {
            this._treeConfig = treeConfig;
            this._externalFilter = externalFilter;
        }

        /// <summary>
        /// 基于元数据引擎构造模型树.
        /// 构造的过程遵守元数据引擎中所有已经注册并可查询的metadata.
        /// </summary>
        /// <param name="engine">元数据引擎实例</param>
        /// <returns>构造所得的模型树对象数组</returns>
        public IModelTree[] TryBuildTree(IMetadataEngine engine)
        {
            ModelTreeConfig[] configList = _treeConfig.Trees;
            // With no trees configured the result is empty, which BuildTree turns into an
            // ArgumentException.
            if(configList == null || configList.Length == 0)
                return new IModelTree[0];

            //下面构造的节点树可以呈现为以下嵌套关系.
            //V:以值区分的节点,LIST=List,PACKAGE=Package,MODEL=Condition, COMPONENT=Condition, PAGE=Page
            //V [V:tree0]		[List] 
            //V	    [V:package]		[Package]
            //V	    	[V:package1]	[Pacakge]
            //V	    		[V:package2]			[Package]
            //V	  	  			[V:COMPONENT1]		    [Condition]
            //V	  	    					[VALUE] [MODEL] [PAGE]
            //			...		[PACKAGE]
            //V			[PAGE]
            //V			[MODEL]
            //V	[V:tree1]	[V:List] 	  [Page]
            //V		...
            //V [V:tree2]		[List]

            //1.1 Load All Root Package into memory based on engine parameter.
            //1.2 Build All Tree's top Package Node. this method would apply filter rules.
            Dictionary<ModelTreeConfig, ModelTreeNodeList> treerootPackageNodes = AppendPackageNodes(engine,configList);

            //2. According to every ModelTree to Build the rest node.  

            foreach (ModelTreeConfig treeconfig in configList)
            {
                ModelTreeNodeList list;

                // AppendPackageNodes adds an entry for every config only once at least one
                // non-hidden package exists; otherwise this is false and the tree is skipped here
                // and never emitted below.
                if (treerootPackageNodes.ContainsKey(treeconfig))
                {
                    list = treerootPackageNodes[treeconfig];
                                       
                    //对本ModelTree中的每一份每一份元数据类型过滤器,构造节点树
                    foreach (RootMetadataFilter metadataFilter in treeconfig.MetadataFilters)
                    {
                        //对每个元数据构造它所建立的节点树
                        //仅考虑元数据类型,其他的约束条件(根元数据),内容约束条件(块节点)应该和叶约束条件(末节点)配合使用
                        MetadataNodeBuilder nodeBuilder = new MetadataNodeBuilder(metadataFilter);

                        // The callback never sets cancel, so every object of the filter's
                        // MetadataType is offered.
                        engine.VisitObjects(delegate(IRootMetadataObject metadata, ref bool cancel)
                        {
                            //1.使用ModelTree的额外的访问过滤器
                            if (_externalFilter != null && !_externalFilter(metadata,engine))
                                return;

                            //2.使用engine构造节点树,如果出现二义性则使用首个符合要求的.
                            //3.1 top package  (Column V in ModelTree top-left)
                            string fullName = metadata.Namespace;
                            // The list is still flat at this point, so the namespace matches only
                            // a package node with exactly that full name.
                            ModelTreeNodeKey key = list.GetKey(fullName,"Package");

                            bool isRootExist = list.Contains(key);
                            // 3.2 check the root package must be hide or not
                            if (!isRootExist && IsHideRoot(fullName)) 
                                return; //Object root is hided.
                            HashSet<string> rejectNames;
                            // Rejection covers descendants: namespace "A.B.C" is dropped if "A",
                            // "A.B" or "A.B.C" was rejected for this tree.
                            if (!isRootExist && _rejectPackageNamesTree.TryGetValue(treeconfig, out rejectNames) && !this.Accept(rejectNames, fullName))
                                return; //包节点被过滤

                            if (!nodeBuilder.Accept(metadata))
                                return;

                            //4 Build Metadata Node
                            if (isRootExist)
                            {
                                //Root is exist, just Build the node.
                                nodeBuilder.Build(metadata, list[key]);
                            }
                            else
                            {
                                //生成一个新节点
                                // Root is not exist, get new node.
                                list.Add(nodeBuilder.Build(metadata, null));
                            }
                        }, metadataFilter.MetadataType);
                    }
                }
            }

            //6. exclude the empty package node
            List<IModelTree> allTrees = new List<IModelTree>();
            // Only trees that received a node list in AppendPackageNodes appear in the result, in
            // dictionary order.
            foreach (KeyValuePair<ModelTreeConfig, ModelTreeNodeList> pair in treerootPackageNodes)
            {
                ModelTreeConfig config = pair.Key;

                ModelTreeImpl modelTree = new ModelTreeImpl(config.TreeId);

                ModelTreeNode[] allPackageNodes = BuildTreeStruct(pair.Value.ToArray());
                // Nesting must happen before pruning so emptiness is judged on the nested
                // structure.
                if (!config.IncludeEmptyPackage)
                {
                    //exclude the empty package node
                    RemoveEmpyPackageNode(allPackageNodes);

                    //Only add the root node.
                    foreach (var treeNode in allPackageNodes)
                    {
                        // Top-level nodes have no Parent and are not removed by
                        // RemoveEmpyPackageNode, so empty top-level packages are dropped here
                        // while non-package nodes are always kept.
                        if((treeNode.LevelType == NodeLevel.Package && treeNode.HasChildren) || treeNode.LevelType != NodeLevel.Package)
                            modelTree.AddNode(treeNode);
                    }    
                }
                else
                {
                    Array.ForEach(allPackageNodes, treeNode => modelTree.AddNode(treeNode));
                }

                allTrees.Add(modelTree);
            }

            return allTrees.ToArray();
        }

        /// <summary>
        /// 移除空包节点
        /// </summary>
        /// <param name="nodes"></param>
        private void RemoveEmpyPackageNode(ModelTreeNode[] nodes)
        {
            // Depth-first: children are pruned first, so a package whose only children were empty
            // packages becomes empty and is removed too.
            foreach (ModelTreeNode node in nodes)
            {
                if (node.LevelType == NodeLevel.Package)
                {
                    ModelTreeNode[] childs = node.Children;
                    RemoveEmpyPackageNode(childs);
                    if (!node.HasChildren)
                    {
                        ModelTreeNode parent = node.Parent as ModelTreeNode;
                        // Nodes without a ModelTreeNode parent stay; the caller filters those.
                        if (parent != null)
                        {
                            parent.RemoveChild(node);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 元数据树的模型树只包含一个包节点信息.
        /// 此方法建立该节点.
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="treeConfig"></param>
        /// <returns></returns>
        private Dictionary<ModelTreeConfig,ModelTreeNodeList> AppendPackageNodes(IMetadataEngine engine, ModelTreeConfig[] treeConfig)
        {
            Dictionary<ModelTreeConfig, ModelTreeNodeList> results = new Dictionary<ModelTreeConfig, ModelTreeNodeList>();

            //临时数据结构,记录每个ModelTree中应该reject的包名,默认为包.O(N)
            Dictionary<ModelTreeConfig, HashSet<string>> rejectPackageNamesTree = this._rejectPackageNamesTree = new Dictionary<ModelTreeConfig, HashSet<string>>();

            //已经加载的包名列表.
            List<IPackageItemInfo> rootPackages = new List<IPackageItemInfo>();

            // Each package-type root object is cast to IPackagesInfo and all its
            // MultilangualFields entries are gathered, duplicates included.
            engine.VisitObjects(delegate(IRootMetadataObject metadata, ref bool cancel)
            {
                //使用ModelTree的额外的访问过滤器
                if (_externalFilter != null && !_externalFilter(metadata, engine))
                    return;
                
                rootPackages.AddRange(((IPackagesInfo)metadata).MultilangualFields.ToArray());
            }, RootObjectType.Package);

            //刷新结果集
            foreach (IPackageItemInfo rootPackage in rootPackages)
            {
                //Generate the hide packages
                if (IsHideRoot(rootPackage.FullName))
                    continue;

                foreach (ModelTreeConfig config in treeConfig)
                {
                    ModelTreeNodeList treeRoot;
                    // The list is created before the filter check, so a tree gets an entry even if
                    // all its packages are rejected.
                    if (!results.TryGetValue(config, out treeRoot))
                    {
                        treeRoot = new ModelTreeNodeList();
                        results.Add(config, treeRoot);
                    }

                    //遍历每个包
                    PackageNodeBuilder builder = new PackageNodeBuilder(config.PackageFilter);
                    if (!builder.Accept(rootPackage))
                    {
                        //不满足该树的过滤条件
                        HashSet<string> hashSet;
                        if (!rejectPackageNamesTree.TryGetValue(config, out hashSet))
                            rejectPackageNamesTree[config] = hashSet = new HashSet<string>();

                        // Rejected names are remembered to prune descendant packages below and to
                        // drop metadata later.
                        hashSet.Add(rootPackage.FullName);
                        continue;
                    }

                    ModelTreeNodeKey key = treeRoot.GetKey(rootPackage.FullName, "Package");

                    //Create new root package node.
                    if (!treeRoot.Contains(key))
                    {
                        // The first occurrence of a full name builds the node.
                        ModelTreeNode node = builder.Build(rootPackage, null);
                        treeRoot.Add(node);
                    }
                    else
                    {
                        //根包若被列在包列表中出现2次,则第2次出现时会覆盖第1次的属性.
                        ModelTreeNode assignnode = treeRoot[key];
                        // Later occurrences overwrite the alias only when non-empty, and set each
                        // extension-data key over the earlier values.
                        if (!string.IsNullOrEmpty(rootPackage.Alias.ToString()))
                            assignnode.Alias.Assign(rootPackage.Alias);

                        if (rootPackage.ExtData != null)
                        {
                            foreach (IExtendDataItem item in rootPackage.ExtData)
                                assignnode.ExtData.SetValue(item.Key, item.Value);
                        }
                    }
                }
            }

            //... reject Remove
            foreach (KeyValuePair<ModelTreeConfig, ModelTreeNodeList> result in results)
            {
                var modelTreeConfig = result.Key;
                var allPackageNodes = result.Value;
                // This set is replaced by TryGetValue, which yields null when the tree rejected
                // nothing.
                var hashSet = new HashSet<string>();

                if (rejectPackageNamesTree.TryGetValue(modelTreeConfig, out hashSet))
                {
                    // Iterates a snapshot so nodes can be removed from the list meanwhile. An
                    // accepted "A.B" is removed here when "A" was rejected.
                    var arr = allPackageNodes.ToArray();
                    foreach (var item in arr)
                    {
                        if (!this.Accept(hashSet, item.FullName))
                            allPackageNodes.Remove(item);
                    }
                }
            }

            return results;
        }

        private bool Accept(HashSet<string> filterNames, string fullName)
        {
            // Returns false when any dotted prefix of fullName is in filterNames. For "A.B.C" it
            // checks "A", "A.B", "A.B.C". Empty segments are dropped, so "A..B" checks "A", "A.B".
            // Matching is case-sensitive, unlike IsHideRoot.
            var arr = fullName.Split(new char[1] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder builder = new StringBuilder();
            for (var i = 0; i < arr.Length; i++)
            {
                if (i == 0)
                    builder.Append(arr[i]);
                else
                    builder.Append('.').Append(arr[i]);

                if (filterNames.Contains(builder.ToString()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 构造包节点的树状结构
        /// </summary>
        /// <param name="allPackageNodes"></param>
        /// <returns></returns>
        private ModelTreeNode[] BuildTreeStruct(ModelTreeNode[] allPackageNodes)
        {
            // Each package node is linked under the first package node whose full name is its own
            // minus the last segment. Nodes without such a direct parent stay roots: with "A" and
            // "A.B.C" but no "A.B", "A.B.C" is a root. The search is quadratic in node count.
            List<ModelTreeNode> roots = new List<ModelTreeNode>();
            foreach (var item in allPackageNodes)
            {
                var parent = false;
                if (item.LevelType == NodeLevel.Package)
                {
                    //包节点
                    var index = item.FullName.LastIndexOf('.');
                    // Names without a dot are always roots, as are non-package nodes.
                    if (index != -1)
                    {
                        var parentFullname = item.FullName.Substring(0, index);
                        foreach (var item1 in allPackageNodes)
                        {
                            if (parentFullname == item1.FullName && item1.LevelType == NodeLevel.Package)
                            {
                                item1.AddChild(item);
                                item.Parent = item1;
                                parent = true;
                                break;
                            }
                        }
                    }
                }

                if (!parent)
                    roots.Add(item);
            }

            return roots.ToArray();
        }

        private bool IsHideRoot(string fullName)
        {
            // Both sides are lower-cased, so matching ignores case.
            var name = fullName.ToLower();
            foreach (var item in _treeConfig.HideRoots)
            {
                var hideRoot = item.ToLower();
                if (hideRoot == name || hideRoot.StartsWith(name + "."))
                    return true;
            }
            return false;
        }
        #endregion

        #region  IModelTreeBuilder Member

        /// <summary>
        /// 实现该方法: 构造器实例应该作为模型树构造器存在
        /// </summary>
        /// <param name="engine"></param>
        /// <returns></returns>
        public IModelTree[] BuildTree(IMetadataEngine engine)
        {
            // An empty result from any cause, including no configured trees or no surviving
            // package, becomes an exception here.
            IModelTree[] result = TryBuildTree(engine);
            if (result == null || result.Length == 0)
            {
                throw new ArgumentException("无法构造符合要求的模型树,请检查你的包信息是否完整或者过滤条件是否正确.");
            }
            return result;
        }

        #endregion
    }
}
