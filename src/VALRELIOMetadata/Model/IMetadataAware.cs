/*
 * Implementers return their metadata object through one parameterless GetMetadata call, and the
 * lookup is left to each implementation.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Containers;

namespace VALRELIO.Runtime.Metadata
{
    /// <summary>
    /// 能决定如何获取元数据引用的接口，该接口的实现类自身持有一个唯一的元数据的FullName属性，
    /// 并依赖IMetadataManager<see cref="IMetadataManager"/>下的MetadataContainer,
    /// 获取对应的元数据对象
    /// </summary>
    public interface IMetadataAware
    {
        IMetadataObject GetMetadata();
    }
}
