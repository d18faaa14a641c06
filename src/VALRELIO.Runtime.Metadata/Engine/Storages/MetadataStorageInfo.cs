/*
 * Plain data record tying a root metadata object's full name and root type to where a store keeps
 * it.
 */
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
    /// <summary>
    /// 元数据对象在存储中的位置
    /// </summary>
    public class MetadataStorageInfo
    {
        public string MetadataFullName { get; set; }

        public RootObjectType MetadataType { get; set; }

        /// <summary>
        /// 存储位置（资源名、文件名或数据库标识）
        /// </summary>
        public string StorageURL { get; set; }
    }
}
