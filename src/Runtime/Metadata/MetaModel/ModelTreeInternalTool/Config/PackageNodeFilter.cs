using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.ModelTree.Element;

namespace VALRELIO.Runtime.Metadata.ModelTree.Config
{
    /// <summary>
    /// 节点过滤
    /// </summary>
    /// <remarks>
    /// 用于过滤符合Ｆｉｌｔｅｒ指定条件的节点,例如：<br />
    /// 版本过滤器,用该过滤器可以指定节点在某个版本上可用;<br />
    /// 可以通过　Build TreeConfig 配置文件或者直接程序的方式来使用该功能；
    /// </remarks>
    public class PackageNodeFilter : AbstractNodeFilter
    {
        public override IList<ContentNodeFilter> Children
        {
            get
            {
                // 包命名空间节点不支持 Children
                throw new NotSupportedException();
            }
        }
    }
}
