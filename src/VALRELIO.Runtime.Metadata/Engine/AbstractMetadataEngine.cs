/*
 * Implements the engine's read-only lookups on top of one metadata container: lookups by full name
 * either return null or throw, and visits are forwarded by object type. Constructing the engine
 * registers it as the container's engine. A composite container passes that engine to its
 * children, and a storage-backed container passes it to its storage. Derived engines supply only
 * DesignMode and NotifyEnabled.
 */
using System.Xml;
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine
{
    /// <summary>
    /// 元数据引擎的基类：对元数据容器的只读访问
    /// </summary>
    public abstract class AbstractMetadataEngine : IMetadataEngine2
    {
        private readonly IMetadataContainer container;

        protected AbstractMetadataEngine(IMetadataContainer container)
        {
            this.container = container;
            // Set here so the container knows its engine from construction on and can hand it to
            // the objects it loads.
            container.Engine = this;
        }

        public abstract bool DesignMode { get; }

        public abstract bool NotifyEnabled { get; }

        public IRootMetadataObject GetObject(string fullName)
        {
            IRootMetadataObject rootObject = this.TryGetObject(fullName);
            if (rootObject == null)
            {
                // Missing names and empty names both end here, because TryGetObject returns null
                // for both.
                throw new VALRELIOMetadataException("引擎中未找到元数据[{0}]", fullName);
            }
            return rootObject;
        }

        public T GetObject<T>(string fullName) where T : class
        {
            // GetObject has already thrown for a missing name, so a null after the cast can only
            // mean the type does not match.
            T rootObject = this.GetObject(fullName) as T;
            if (rootObject == null)
            {
                throw new VALRELIOMetadataException("元数据[{0}]不是{1}", fullName, typeof(T).Name);
            }
            return rootObject;
        }

        public IRootMetadataObject TryGetObject(string fullName)
        {
            // A null or empty name returns null without asking the container.
            return string.IsNullOrEmpty(fullName) ? null : this.container.GetObject(fullName);
        }

        public T TryGetObject<T>(string fullName) where T : class
        {
            return this.TryGetObject(fullName) as T;
        }

        public bool HasObject(string fullName)
        {
            return !string.IsNullOrEmpty(fullName) && this.container.HasObject(fullName);
        }

        /// <summary>
        /// 遍历元数据对象。<see cref="RootObjectType.Any"/>遍历所有对象，<see cref="RootObjectType.AllEntities"/>遍历持久化实体和查询实体
        /// </summary>
        public void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType)
        {
            if (objectType == RootObjectType.Any)
            {
                this.container.VisitObjects(visitAction);
                return;
            }
            if (objectType != RootObjectType.AllEntities)
            {
                this.container.VisitObjects(visitAction, objectType);
                return;
            }
            // AllEntities is never passed to the container. It is split into an Entity pass and a
            // QueryEntity pass that share this flag, so a cancel during the first pass skips the
            // second.
            bool cancelled = false;
            MetadataVisitAction action = (IRootMetadataObject rootObject, ref bool cancel) =>
            {
                // The visitor's cancel goes into the shared flag and is copied to the container's
                // flag, which stops that container's loop.
                visitAction(rootObject, ref cancelled);
                cancel = cancelled;
            };
            this.container.VisitObjects(action, RootObjectType.Entity);
            if (!cancelled)
            {
                this.container.VisitObjects(action, RootObjectType.QueryEntity);
            }
        }

        public XmlDocument TryGetObjectDocument(string fullName)
        {
            return string.IsNullOrEmpty(fullName) ? null : this.container.GetObjectDocument(fullName);
        }
    }
}
