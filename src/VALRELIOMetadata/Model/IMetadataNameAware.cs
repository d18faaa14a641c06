/*
 * Implementers report the metadata name they depend on through GetMetadataName.
 */
namespace VALRELIO.Runtime.Metadata
{
    /// <summary>
    /// 提供获取依赖对象的元数据的名称
    /// </summary>
    public interface IMetadataNameAware
    {
        string GetMetadataName();
    }
}
