/*
 * Storage-backed runtime container that reads its metadata from the assembly file containing this
 * class, found through the assembly's Location path.
 */
using VALRELIO.Runtime.Metadata.ModelTree.InternalTool;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    /// <summary>
    /// 平台内置元数据的容器（BaseEntity、VALRELIOEntity及平台异常消息资源），元数据内嵌在本程序集中
    /// </summary>
    public class PlatformMetadataContainer : RuntimeMetadataContainer
    {
        public PlatformMetadataContainer()
            : base(new AssemblyMetadataStorage(typeof(PlatformMetadataContainer).Assembly.Location))
        {
        }
    }
}
