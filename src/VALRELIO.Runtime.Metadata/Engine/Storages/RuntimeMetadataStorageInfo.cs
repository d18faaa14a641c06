namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
    /// <summary>
    /// 运行时（只读）存储中元数据对象的位置
    /// </summary>
    public class RuntimeMetadataStorageInfo : MetadataStorageInfo
    {
    }
}
