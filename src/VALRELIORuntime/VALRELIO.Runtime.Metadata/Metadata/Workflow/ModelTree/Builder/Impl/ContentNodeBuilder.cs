/*
 * Builds the content level of a model tree by reading a value from a root metadata object along a
 * configured path and turning each accepted item into a Condition node under the given parent. For
 * every accepted item, each child filter gets a fresh builder, so the tree follows the shape of
 * the filter configuration. Child filters read their paths from the root object again, not from
 * the item just added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Element;

namespace VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl
{
    /// <summary>
    /// 内容节点生成器
    /// 该生成器能够构造ModelTreeNode对象并将自身的子类InfosWrapper生成器应用于生成的节点之上.
    /// 同时该生成类将根据不同的类型适配元数据【值获取】的方式.
    /// </summary>
    internal class ContentNodeBuilder
    {
        private ContentNodeFilter _propertyConfig;

        public ContentNodeBuilder(ContentNodeFilter propertyConfig)
        {
            this._propertyConfig = propertyConfig;
        }

        public void Build(IRootMetadataObject rootmetadata, ModelTreeNode parentNode)
        {
            IMetadataObject[] ds = GetMetadatas(rootmetadata);
            if (ds.Length == 0)
                return;

            foreach (IMetadataObject md in ds)
            {
                //根据配置查看是否应该过滤此元数据
                if (!Accept(md))
                    continue;

                //构造一个目标类型的 条件节点
                string name =  md.Name;               
                // Full names are joined with dots: a parent "Sales.Order" and an item "Amount"
                // give "Sales.Order.Amount"; without a parent the name stands alone.
                string fullname = parentNode != null ? parentNode.FullName + "." + name : name;

                ModelTreeNode childNode = new ModelTreeNode("Condition", NodeLevel.Content, fullname, name);
                if (md.Alias != null) childNode.Alias.Assign(md.Alias);
                if (md.ExtData != null) childNode.ExtData.Assign(md.ExtData);
                if (parentNode != null)
                {
                    childNode.Parent = parentNode;
                    parentNode.AddChild(childNode);
                }

                IList<ContentNodeFilter> list = _propertyConfig.Children;
                foreach (ContentNodeFilter config in list)
                {
                    //翻启新一轮的调用
                    ContentNodeBuilder builder = new ContentNodeBuilder(config);
                    // Because the child builder reads from rootmetadata, two accepted items here
                    // each receive their own copy of the same child nodes.
                    builder.Build(rootmetadata, childNode);
                }
            }
        }

        private IMetadataObject[] GetMetadatas(IRootMetadataObject rootmetadata)
        {
            object value = MetadataPath.GetValue(rootmetadata, _propertyConfig.ObjectPath);
            List<IMetadataObject> list = new List<IMetadataObject>();
            // Only a ListItem filter whose value is an IList expands into its items, and entries
            // that are not metadata are skipped; any other value is taken only if it is itself an
            // IMetadataObject, so null or unsupported values give an empty array and Build adds
            // nothing.
            if (_propertyConfig.Type == PropertyType.ListItem && value is System.Collections.IList)
            {
                System.Collections.IList valueList = (System.Collections.IList)value;
                foreach (object o in valueList)
                {
                    if (o is IMetadataObject)
                    {
                        list.Add((IMetadataObject)o);
                    }
                }
            }
            else if(value != null && value is IMetadataObject)
            {
                list.Add((IMetadataObject)value);
            }
            return list.ToArray();
        }

        private bool Accept(IMetadataObject metadata)
        {
            if (_propertyConfig.Filter == null)
            {
                return true;
            }
            bool matchresult = _propertyConfig.Filter.Match(metadata);
            // With an Exclude action the match result is inverted, so a matching item is dropped
            // and a non-matching one is kept.
            if (_propertyConfig.ActionType == VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl.ActionType.Exclude)
            {
                return !matchresult;
            }
            return matchresult;
        }
    }
}
