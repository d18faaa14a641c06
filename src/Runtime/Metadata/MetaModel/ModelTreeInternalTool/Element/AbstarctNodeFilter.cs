/*
 * Base for node filters. It pairs an optional metadata filter with an action type that decides
 * whether matches are kept or dropped, and it exposes a mutable list of child content filters that
 * subclasses may override.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Filter;

namespace VALRELIO.Runtime.Metadata.ModelTree.Element
{
    public abstract class AbstractNodeFilter
    {
        /// <summary>
        /// Created together with the instance, so the base Children getter never returns null.
        /// </summary>
        private IList<ContentNodeFilter> _children = new List<ContentNodeFilter>();
     
        /// <summary>
        /// 获取或者设置 元数据过滤器
        /// </summary>
        public IMetadtaFilter Filter { get; set; }
        
        /// <summary>
        /// 获取或者设置 动作类型
        /// </summary>
        public ActionType ActionType { get; set; }

        /// <summary>
        /// 获取子元素的过滤器
        /// </summary>
        public virtual IList<ContentNodeFilter> Children
        {
            get
            {
                return _children;
            }
        }
    }
}
