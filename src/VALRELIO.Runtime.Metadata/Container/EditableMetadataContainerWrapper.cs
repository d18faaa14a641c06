/*
 * Presents an existing metadata container through the editable container interfaces without
 * allowing edits. Every read, refresh, enumeration and visit call is forwarded unchanged to the
 * wrapped container. The Engine property reads and writes the wrapped container's engine by
 * casting it to IMetadataEngineAware. The add, remove and save members throw
 * NotSupportedException, so code written against IEditableMetadataContainer can query this object
 * but gets an exception on any change.
 */
using System;
using System.Xml;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    public class EditableMetadataContainerWrapper :
        IEditableMetadataContainer,
        IMetadataContainer,
        IMetadataEngineAware,
        IEditableMetadataContainerImplementor
    {
        /// <summary>
        /// The wrapped container is set once by the internal constructor; every member dereferences
        /// it, so it must not be null.
        /// </summary>
        private IMetadataContainer _container;


        /// <summary>
        /// Returns the same instance that was passed to the constructor, so callers can reach the
        /// wrapped container directly.
        /// </summary>
        public IMetadataContainer Container
        {
            get
            {
                return _container;
            }
        }

        /// <summary>
        /// Internal, so wrappers are created only inside this assembly; the container is stored as
        /// given, with no check.
        /// </summary>
        internal EditableMetadataContainerWrapper(
            IMetadataContainer container)
        {
            _container = container;
        }

        #region IMetadataContainer Members

        public bool HasObject(string fullName)
        {
            return _container.HasObject(fullName);
        }

        public IRootMetadataObject GetObject(string fullName)
        {
            return _container.GetObject(fullName);
        }

        public XmlDocument GetObjectDocument(string fullName)
        {
            return _container.GetObjectDocument(fullName);
        }

        public void RefreshObject(string fullName)
        {
            _container.RefreshObject(fullName);
        }

        public void Refresh()
        {
            _container.Refresh();
        }

        public string[] GetFullNames()
        {
            return _container.GetFullNames();
        }

        public string[] GetFullNames(RootObjectType objectType)
        {
            return _container.GetFullNames(objectType);
        }

        /// <summary>
        /// 遍历元数据
        /// </summary>
        /// <param name="visitAction">元数据处理委托。</param>
        public void VisitObjects(MetadataVisitAction visitAction)
        {
            _container.VisitObjects(visitAction);
        }

        /// <summary>
        /// 遍历指定类型的元数据
        /// </summary>
        /// <param name="visitAction">元数据处理委托。</param>
        /// <param name="objectType">元数据类型。</param>
        public void VisitObjects(MetadataVisitAction visitAction,
            RootObjectType objectType)
        {
            _container.VisitObjects(visitAction, objectType);
        }

        /// <summary>
        /// 引擎对象。
        /// </summary>
        public IMetadataEngine Engine
        {
            get
            {
                // The cast requires the wrapped container to also implement IMetadataEngineAware;
                // otherwise both the getter and the setter throw InvalidCastException. Setting the
                // engine here changes the wrapped container, not state held by the wrapper.
                return ((IMetadataEngineAware)_container).Engine;
            }
            set
            {
                ((IMetadataEngineAware)_container).Engine = value;
            }
        }

        #endregion
       
        #region IEditableMetadataContainer Members

        /// <summary>
        /// 指定名称对象是否在缓存中
        /// </summary>
        /// <param name="fullName">元数据全名</param>
        /// <returns>存在返回<c>true</c>不存在返回<c>false</c></returns>
        public bool HasObjectInCache(string fullName)
        {
            // There is no separate cache lookup: the answer is whatever HasObject on the wrapped
            // container returns for this name.
            return this.HasObject(fullName);
        }

        /// <summary>
        /// 添加元数据后。
        /// </summary>
        public event MetadataAddedHandler MetadataAdded;

        /// <summary>
        /// 移除元数据后。
        /// </summary>
        public event MetadataRemovedHandler MetadataRemoved;

        /// <summary>
        /// 保存元数据后。
        /// </summary>
        public event MetadataSavedHandler MetadataSaved;

        /// <summary>
        /// 加载元数据后。
        /// </summary>
        public event MetadataAddedHandler MetadataLoaded;

        /// <summary>
        /// 刷新元数据后。
        /// </summary>
        public event MetadataRemovedHandler MetadataRefreshed;

        /// <summary>
        /// 刷新所有后。
        /// </summary>
        public event EventHandler AllMetadataRefreshed;

        /// <summary>
        /// 增加元数据。
        /// </summary>
        /// <param name="rootObject">根对象。</param>
        public void AddObject(IRootMetadataObject rootObject)
        {
            // Adding is refused for every input, and the wrapped container is not touched.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 移除元数据。
        /// </summary>
        /// <param name="fullName">元数据的全名。</param>
        public void RemoveObject(string fullName)
        {
            // Removal is refused in the same way, whatever the name.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 保存元数据
        /// </summary>
        /// <param name="rootObject">根对象。</param>
        public MetadataStorageInfo SaveObject(IRootMetadataObject rootObject)
        {
            // Saving is refused before anything is stored, so no MetadataStorageInfo is ever
            // returned.
            throw new NotSupportedException();
        }

        #endregion
    }
}
