/*
 * Base for metadata storages: derived classes list names and check existence, and GetObjectPair
 * calls their InnerGetObjectPair only after a name passes those checks. The owning container sets
 * the Engine property.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
    /// <summary>
    /// 元数据存储的基类
    /// </summary>
    public abstract class AbstractMetadataStorage : IMetadataStorage
    {
        /// <summary>
        /// 存储所属的引擎，反序列化时交给序列化链
        /// </summary>
        public IMetadataEngine Engine { get; set; }

        public abstract void Reload();

        public abstract string[] GetFullNames();

        public abstract string[] GetFullNames(RootObjectType objectType);

        public abstract bool HasObject(string fullName);

        public MetadataPair GetObjectPair(string fullName)
        {
            // A null, empty or unknown name returns null, so InnerGetObjectPair receives only
            // names this storage reports as present.
            if (string.IsNullOrEmpty(fullName) || !this.HasObject(fullName))
            {
                return null;
            }
            return this.InnerGetObjectPair(fullName);
        }

        /// <summary>
        /// 读出存在的元数据对象及其XML文档
        /// </summary>
        protected abstract MetadataPair InnerGetObjectPair(string fullName);

        public abstract MetadataStorageInfo GetStorageInfo(string metadataFullName);

        public abstract MetadataStorageInfo[] StorageInfo { get; }
    }
}
