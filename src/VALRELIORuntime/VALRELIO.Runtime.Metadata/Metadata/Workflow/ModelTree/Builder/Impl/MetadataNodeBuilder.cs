/*
 * Turns one root metadata object into a node at the metadata level of the tree when it passes the
 * configured type check and filter. It then hands the node to one content builder per child
 * filter, which fills in the content nodes beneath it.
 */
using VALRELIO.Runtime.Metadata.ModelTree.Element;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl
{
    /// <summary>
    /// 元数据节点生成类
    /// 该类将查询元数据引擎,获取所有符合条件的元数据对象并将其适配为ModelTreeNode对象
    /// </summary>
    internal class MetadataNodeBuilder
    {
        private RootMetadataFilter _metadataFilter;
        
        public MetadataNodeBuilder(RootMetadataFilter filter)
        {
            this._metadataFilter = filter;
        }

        public ModelTreeNode Build(IRootMetadataObject rootmetadata, ModelTreeNode parentNode)
        {
            // Null is returned both for a null object and for one that Accept rejects; in either
            // case no node is attached to the parent.
            if (rootmetadata == null || !Accept(rootmetadata))
                return null;

            //构造一个目标类型的节点
            ModelTreeNode metadataNode = new ModelTreeNode(NodeTypeConstant.ToNodeType(_metadataFilter.MetadataType), NodeLevel.Metadata, rootmetadata.FullName, rootmetadata.Name);
            if (rootmetadata.Alias != null) metadataNode.Alias.Assign(rootmetadata.Alias);
            if (rootmetadata.ExtData != null) metadataNode.ExtData.Assign(rootmetadata.ExtData);
            if (parentNode != null)
            {
                parentNode.AddChild(metadataNode);
                metadataNode.Parent = parentNode;
            }

            //翻启内容生成器.
            foreach (VALRELIO.Runtime.Metadata.ModelTree.Element.ContentNodeFilter fliter in _metadataFilter.Children)
            {
                // Each content builder receives the root object and this new node, so every
                // content node ends up somewhere below it.
                ContentNodeBuilder builder = new ContentNodeBuilder(fliter);
                builder.Build(rootmetadata, metadataNode);
                
            }
            return metadataNode;
        }

        /// <summary>
        /// 用户判断查询到的元数据是否满足创建对应节点的条件
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        internal bool Accept(IRootMetadataObject metadata)
        {
            //如果查询对象的元数据类型与此生成器不同,则跳过
            if (metadata.ObjectType != _metadataFilter.MetadataType)
                return false;

            if (_metadataFilter.Filter == null)
                return true;

            bool matchresult = _metadataFilter.Filter.Match(metadata);
            // Exclude inverts the result: an object the filter matches returns false.
            if (_metadataFilter.ActionType == VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl.ActionType.Exclude)
            {
                return !matchresult;
            }
            return matchresult;
        }


    }
}
