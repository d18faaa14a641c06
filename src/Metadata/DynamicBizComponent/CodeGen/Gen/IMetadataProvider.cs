using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    //公共接口，用来获取元数据
    public interface IMetadataProvider
    {
        /// <summary>
        /// 获取引擎中存在的所有对象的FullName
        /// </summary>
        string[] GetFullNames();

        /// <summary>
        /// 获取引擎中存在的某一类型的所有对象的FullName
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        string[] GetFullNames(RootObjectType objectType);

        /// <summary>
        /// 获取一个MetadataPair,内含原始元数据和元数据对象
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        MetadataPair GetObjectPair(string fullName);

        /// <summary>
        /// 检验引擎中是否存在对象
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        bool HasObject(string fullName);

        /// <summary>
        /// 保存一个对象，该对象必须为IRootMetadataObject类型或其子类、并且不为null
        /// </summary>
        /// <param name="rootObject"></param>
        void Save(IRootMetadataObject rootObject);

        /// <summary>
        ///  移除引擎中的一个元数据对象，不能移除根对象模型共享库中的对象
        /// </summary>
        /// <param name="fullName"></param>
        void RemoveObject(string fullName);

        /// <summary>
        /// 获取存放元数据对象的存储信息，可为空
        /// </summary>
        /// <param name="metadataFullName"></param>
        /// <returns></returns>
        MetadataStorageInfo GetStorageInfo(string metadataFullName);

        /// <summary>
        /// 获取引擎中所有存储信息
        /// </summary>
        MetadataStorageInfo[] StorageInfo { get; }

        /// <summary>
        /// 得到指定元数据对象的Gsql脚本
        /// </summary>
        string GetGsqlScript(IRootMetadataObject bizComponentInfo);
    }

    /// <summary>
    /// 发布完成通知
    /// </summary>
    /// <param name="comInfo"></param>
    public delegate void PublishDelegate(
        Runtime.Metadata.Model.BizComponent.IBizComponentInfo comInfo);
}
