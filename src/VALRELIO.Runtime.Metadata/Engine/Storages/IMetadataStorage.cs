/*
 * Declares a metadata store. A store lists the full names of the objects it holds, optionally
 * filtered by root type, and answers whether a name exists. It reads an object together with its
 * XML document, and reports where an object is stored.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
    /// <summary>
    /// 元数据存储：列出其中元数据对象的完整名，并读出元数据对象及其XML文档
    /// </summary>
    public interface IMetadataStorage : IMetadataEngineAware
    {
        /// <summary>
        /// 重新读取存储中的元数据清单
        /// </summary>
        void Reload();

        string[] GetFullNames();

        string[] GetFullNames(RootObjectType objectType);

        bool HasObject(string fullName);

        /// <summary>
        /// 读出元数据对象及其XML文档，不存在时返回null
        /// </summary>
        MetadataPair GetObjectPair(string fullName);

        MetadataStorageInfo GetStorageInfo(string metadataFullName);

        MetadataStorageInfo[] StorageInfo { get; }
    }
}
