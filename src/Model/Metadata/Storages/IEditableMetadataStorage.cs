using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
    /// <summary>
    /// 可编辑的元数据存储
    /// </summary>
    public interface IEditableMetadataStorage : IMetadataStorage, IMetadataEngineAware
    {
        /// <summary>
        /// 向存储中添加一个对象
        /// </summary>
        /// <param name="rootObject"></param>
        void AddObject(IRootMetadataObject rootObject);

        /// <summary>
        /// 从存储中移除对象
        /// </summary>
        /// <param name="fullName"></param>
        void RemoveObject(string fullName);

        /// <summary>
        /// 向存储中保存一个对象
        /// </summary>
        /// <param name="rootObject"></param>
        /// <returns></returns>
        MetadataStorageInfo SaveObject(IRootMetadataObject rootObject);
    }
}
