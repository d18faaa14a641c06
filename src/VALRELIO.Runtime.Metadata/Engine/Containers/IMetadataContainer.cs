/*
 * Contract for a metadata container: existence checks, lookups of root objects or their XML
 * documents by full name, cache refresh, and name lists and visits, optionally limited to one
 * object type. The engine reference comes from IMetadataEngineAware.
 */
using System.Xml;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    /// <summary>
    /// 元数据容器：按完整名缓存根元数据对象，从其存储中延迟加载
    /// </summary>
    public interface IMetadataContainer : IMetadataEngineAware
    {
        bool HasObject(string fullName);

        /// <summary>
        /// 获取元数据对象，不存在时返回null
        /// </summary>
        IRootMetadataObject GetObject(string fullName);

        /// <summary>
        /// 获取元数据对象的XML文档，不存在时返回null
        /// </summary>
        XmlDocument GetObjectDocument(string fullName);

        /// <summary>
        /// 丢弃元数据对象的缓存，下次访问时重新加载
        /// </summary>
        void RefreshObject(string fullName);

        /// <summary>
        /// 丢弃所有缓存并重新读取存储
        /// </summary>
        void Refresh();

        string[] GetFullNames();

        string[] GetFullNames(RootObjectType objectType);

        /// <summary>
        /// The visitor can set its ref cancel argument to stop the visit.
        /// </summary>
        void VisitObjects(MetadataVisitAction visitAction);

        void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType);
    }
}
