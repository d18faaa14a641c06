/*
 * Node filter shapes built by the model tree config parser: RootMetadataFilter selects top-level
 * metadata by RootObjectType, and ContentNodeFilter selects content inside it by object path and
 * property type.
 */
using System;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Filter;
using VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl;

namespace VALRELIO.Runtime.Metadata.ModelTree.Element
{
    public class RootMetadataFilter : AbstractNodeFilter
    {
        public RootObjectType MetadataType { get; set; }
    }

    public class ContentNodeFilter : AbstractNodeFilter
    {
        /// <summary>
        /// 元数据路径
        /// </summary>
        public string ObjectPath { get; set; }

        /// <summary>
        /// 内容类型
        /// </summary>
        public PropertyType Type { get; set; }
    }
}
