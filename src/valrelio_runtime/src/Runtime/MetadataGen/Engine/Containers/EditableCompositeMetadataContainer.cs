/*
 * Composite container whose editing operations and events are forwarded to its base container,
 * while cache lookup searches every inner container. InnerAddContainer casts each container to
 * IEditableMetadataContainer, so a container that is not editable throws when it is added. The
 * platform container is wrapped in EditableMetadataContainerWrapper, which lets it pass that cast.
 * Subscribing to an event here attaches the handler to the base container, so events raised by
 * other inner containers are not forwarded through this class.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    public class EditableCompositeMetadataContainer : CompositeMetadataContainer, IEditableMetadataContainer, IEditableMetadataContainerImplementor
    {
        #region IEditableMetadataContainer成员
        /// <summary>
        /// Returns true at the first inner container that reports the name, in enumeration order.
        /// Returns false when none does, including when there are no inner containers. The cast
        /// relies on InnerAddContainer having accepted only editable containers.
        /// </summary>
        public bool HasObjectInCache(string fullName)
        {
            foreach (KeyValuePair<string, IMetadataContainer> pair in InnerContainers)
            {
                if (((IEditableMetadataContainer)pair.Value).HasObjectInCache(fullName))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region IMetadataContainer 成员

        protected override void InnerAddContainer(string key, IMetadataContainer container)
        {
            // This cast throws InvalidCastException for a container that is not editable, before
            // anything is stored.
            IEditableMetadataContainer ec = (IEditableMetadataContainer)container;
            base.InnerAddContainer(key, ec);
        }

        protected override IMetadataContainer CreatePlatformContainer()
        {
            // The wrapper gives the platform container the editable interface that
            // HasObjectInCache and InnerAddContainer require.
            return new EditableMetadataContainerWrapper(new PlatformMetadataContainer());
        }

        #endregion

        /// <summary>
        /// All three arguments go unchanged to CompositeMetadataContainer. The base container must
        /// be editable, because the forwarding members below cast it.
        /// </summary>
        public EditableCompositeMetadataContainer(string baseKey, IEditableMetadataContainer baseContainer, bool includePlatformMetadataContainer)
            : base(baseKey, baseContainer, includePlatformMetadataContainer)
        {

        }

        /// <summary>
        /// Gets the base container.
        /// </summary>
        /// <value>The base container.</value>
        public new IEditableMetadataContainer BaseContainer
        {
            // The new property hides the base one with the editable type, so the forwarding
            // members and event accessors can use it directly.
            get { return (IEditableMetadataContainer)base.BaseContainer; }
        }

        #region IEditableMetadataContainer Members

        /// <summary>
        /// The cast to IEditableMetadataContainerImplementor throws InvalidCastException unless the
        /// base container also implements that interface. The same applies to RemoveObject and
        /// SaveObject.
        /// </summary>
        public void AddObject(IRootMetadataObject rootObject)
        {
            ((IEditableMetadataContainerImplementor)this.BaseContainer).AddObject(rootObject);
        }

        public void RemoveObject(string fullName)
        {
            ((IEditableMetadataContainerImplementor)this.BaseContainer).RemoveObject(fullName);
        }

        public MetadataStorageInfo SaveObject(IRootMetadataObject rootObject)
        {
            // The storage info comes back from the base container unchanged; this class records
            // nothing itself.
            return ((IEditableMetadataContainerImplementor)this.BaseContainer).SaveObject(rootObject);
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// 添加元数据成功时候引发
        /// </summary>
        public event MetadataAddedHandler MetadataAdded { add { this.BaseContainer.MetadataAdded += value; } remove { this.BaseContainer.MetadataAdded -= value; } }

        /// <summary>
        /// 移除元数据成功的时候
        /// </summary>
        public event MetadataRemovedHandler MetadataRemoved { add { this.BaseContainer.MetadataRemoved += value; } remove { this.BaseContainer.MetadataRemoved -= value; } }

        /// <summary>
        /// 保存元数据成功时候引发
        /// </summary>
        public event MetadataSavedHandler MetadataSaved { add { this.BaseContainer.MetadataSaved += value; } remove { this.BaseContainer.MetadataSaved -= value; } }

        /// <summary>
        ///  加载元数据成功时候引发
        /// </summary>
        public event MetadataAddedHandler MetadataLoaded { add { this.BaseContainer.MetadataLoaded += value; } remove { this.BaseContainer.MetadataLoaded -= value; } }

        /// <summary>
        /// 刷新元数据成功时候引发
        /// </summary>
        public event MetadataRemovedHandler MetadataRefreshed { add { this.BaseContainer.MetadataRefreshed += value; } remove { this.BaseContainer.MetadataRefreshed -= value; } }

        /// <summary>
        /// 刷新所有元数据成功时候引发
        /// </summary>
        public event EventHandler AllMetadataRefreshed { add { this.BaseContainer.AllMetadataRefreshed += value; } remove { this.BaseContainer.AllMetadataRefreshed -= value; } }
        #endregion
    }
}
