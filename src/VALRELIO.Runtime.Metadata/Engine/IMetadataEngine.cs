using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine
{
    /// <summary>
    /// 元数据引擎：按完整名或类型读取根元数据对象
    /// </summary>
    public interface IMetadataEngine
    {
        /// <summary>
        /// 是否为设计态引擎（设计态下元数据对象不缓存计算结果）
        /// </summary>
        bool DesignMode { get; }

        /// <summary>
        /// 引擎中的元数据对象是否发送变化通知
        /// </summary>
        bool NotifyEnabled { get; }

        /// <summary>
        /// 获取元数据对象，不存在时抛出异常
        /// </summary>
        IRootMetadataObject GetObject(string fullName);

        /// <summary>
        /// 获取指定类型的元数据对象，不存在或类型不符时抛出异常
        /// </summary>
        T GetObject<T>(string fullName) where T : class;

        /// <summary>
        /// 获取元数据对象，不存在时返回null
        /// </summary>
        IRootMetadataObject TryGetObject(string fullName);

        /// <summary>
        /// 获取指定类型的元数据对象，不存在或类型不符时返回null
        /// </summary>
        T TryGetObject<T>(string fullName) where T : class;

        /// <summary>
        /// 元数据对象是否存在
        /// </summary>
        bool HasObject(string fullName);

        /// <summary>
        /// 遍历某一类型的所有元数据对象
        /// </summary>
        void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType);
    }
}
