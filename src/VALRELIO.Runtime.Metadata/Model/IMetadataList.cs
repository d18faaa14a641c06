/*
 * Declares a notifying list of metadata objects, indexed by the object's name as key, whose keys
 * can be renamed through ChangeItemKey.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 以元数据对象名称为键的元数据列表
    /// </summary>
    public interface IMetadataList : INotifierList
    {
        /// <summary>
        /// 修改元素的键，新键已存在时返回false
        /// </summary>
        bool ChangeItemKey(IMetadataObject item, string newKey);

        IMetadataObject this[string key] { get; }
    }
}
