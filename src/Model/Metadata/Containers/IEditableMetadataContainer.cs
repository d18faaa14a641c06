using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    /// <summary>
    /// 可编辑的元数据容器
    /// </summary>
    public interface IEditableMetadataContainer : IMetadataContainer,IMetadataEngineAware,IEditableMetadataContainerImplementor
	{
        /// <summary>
        /// 容器中是否存在
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        bool HasObjectInCache(string fullName);


        /// <summary>
        /// 当添加了一个对象后是否
        /// </summary>
		event MetadataAddedHandler MetadataAdded;

        /// <summary>
        /// 当移除了一个对象后发生
        /// </summary>
		event MetadataRemovedHandler MetadataRemoved;

        /// <summary>
        /// 当保存了一个对象后发生
        /// </summary>
		event MetadataSavedHandler MetadataSaved;


        /// <summary>
        /// 当一个已经存在的对象被全新的对象加载后发生
        /// </summary>
        event MetadataAddedHandler MetadataLoaded;


        /// <summary>
        /// 当一个对象从参照资源中进行了重新加载后发生
        /// </summary>
        event MetadataRemovedHandler MetadataRefreshed;


        /// <summary>
        /// 重新从参照资源中加载了全部元数据后发生
        /// </summary>
        event EventHandler AllMetadataRefreshed;
	}

    /// <summary>
    /// 提供对可编辑的引擎内部的方法，比如：新增一个对象到容器、移除一个对象
    /// </summary>
    public interface IEditableMetadataContainerImplementor
    {
        /// <summary>
        /// 向容器中添加一个对象
        /// </summary>
        /// <param name="rootObject"></param>
        void AddObject(IRootMetadataObject rootObject);

        /// <summary>
        /// 从容器中移除对象
        /// </summary>
        /// <param name="fullName"></param>
        void RemoveObject(string fullName);


        /// <summary>
        /// 向存储方式中保存一个对象
        /// </summary>
        /// <param name="rootObject"></param>
        /// <returns></returns>
        MetadataStorageInfo SaveObject(IRootMetadataObject rootObject);
    }


	/// <summary>
	/// 当添加了一个对象后是否
	/// </summary>
	/// <param name="metadata"></param>
	public delegate void MetadataAddedHandler(IRootMetadataObject metadata);

    /// <summary>
    /// 当移除了一个对象后发生
    /// </summary>
    /// <param name="fullName"></param>
    public delegate void MetadataRemovedHandler(string fullName);

    /// <summary>
    /// 当保存了一个对象后发生
    /// </summary>
    /// <param name="storageInfo"></param>
    public delegate void MetadataSavedHandler(MetadataStorageInfo storageInfo);
}
