/*
 * Base class for editable metadata containers. It keeps the single editable storage given at
 * construction and returns it both as EditableStorage and as the read-only Storage the base class
 * uses, so both views share one object. Subclasses implement add, remove, save and cache lookup.
 * After each of these succeeds, they call the protected On… methods to raise the matching event.
 * Each raiser does nothing when no handler is attached.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    public abstract class AbstractEditableMetadataContainer : AbstractMetadataContainer, IEditableMetadataContainer, IEditableMetadataContainerImplementor
    {
        private IEditableMetadataStorage _storage;

        protected IEditableMetadataStorage EditableStorage
        {
            get { return _storage; }
        }

        /// <summary>
        /// This override returns the same field, so the reads done by AbstractMetadataContainer go
        /// to the editable storage.
        /// </summary>
        protected override IMetadataStorage Storage
        {
            get { return _storage; }
        }

        /// <summary>
        /// The storage is stored as given and is never replaced afterwards.
        /// </summary>
        public AbstractEditableMetadataContainer(IEditableMetadataStorage storage)
        {
            _storage = storage;
        }

        /// <summary>
        /// Subclasses are expected to call OnMetadataAdded once the object is in place.
        /// </summary>
        public abstract void AddObject(IRootMetadataObject rootObject);

        public abstract void RemoveObject(string fullName);

        public abstract MetadataStorageInfo SaveObject(IRootMetadataObject rootObject);

        public abstract bool HasObjectInCache(string fullName);

        #region 事件处理

        /// <summary>
        /// 添加元数据成功时候引发
        /// </summary>
        public event MetadataAddedHandler MetadataAdded;

        /// <summary>
        /// 移除元数据成功的时候
        /// </summary>
        public event MetadataRemovedHandler MetadataRemoved;

        /// <summary>
        /// 保存元数据成功时候引发
        /// </summary>
        public event MetadataSavedHandler MetadataSaved;

        /// <summary>
        ///  加载元数据成功时候引发
        /// </summary>
        public event MetadataAddedHandler MetadataLoaded;

        /// <summary>
        /// 刷新元数据成功时候引发
        /// </summary>
        public event MetadataRemovedHandler MetadataRefreshed;

        /// <summary>
        /// 刷新所有元数据成功时候引发
        /// </summary>
        public event EventHandler AllMetadataRefreshed;

        /// <summary>
        /// The null check skips raising when there are no subscribers. Handlers run synchronously
        /// on the caller's thread, in order of subscription.
        /// </summary>
        protected void OnMetadataAdded(IRootMetadataObject rootObject)
        {
            if (MetadataAdded != null)
                MetadataAdded(rootObject);
        }

        protected void OnMetadataRemoved(string fullName)
        {
            if (MetadataRemoved != null)
                MetadataRemoved(fullName);
        }

        protected void OnMetadataSaved(MetadataStorageInfo storageInfo)
        {
            if (MetadataSaved != null)
                MetadataSaved(storageInfo);
        }

        protected void OnMetadataLoaded(IRootMetadataObject metadata)
        {
            if (MetadataLoaded != null)
                MetadataLoaded(metadata);
        }

        protected void OnMetadataRefreshed(string fullName)
        {
            if (MetadataRefreshed != null)
                MetadataRefreshed(fullName);
        }

        /// <summary>
        /// This event passes the container as sender and EventArgs.Empty, since it concerns all
        /// objects rather than one name.
        /// </summary>
        protected void OnAllMetadataRefreshed()
        {
            if (AllMetadataRefreshed != null)
                AllMetadataRefreshed(this, EventArgs.Empty);
        }

        #endregion
    }
}
