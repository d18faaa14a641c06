/*
 * Chains several containers behind one interface in the order they are added: the base container
 * first, then the platform container when requested, then any added later. A lookup goes to the
 * first container whose HasObject is true, so an object found earlier hides one with the same full
 * name further on. Refreshes go to every container. Name lists and visits merge all containers,
 * treat names that differ only by case as one, and keep the first container's object. The engine
 * assigned to the composite is passed to each container, including ones added later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    /// <summary>
    /// 组合元数据容器：按加入的顺序（基础容器在前）在各个容器中查找元数据对象，遍历时同名对象只访问一次
    /// </summary>
    public class CompositeMetadataContainer : IMetadataContainer
    {
        /// <summary>
        /// Guarded by a lock on the list itself; readers work on a snapshot taken through
        /// Containers.
        /// </summary>
        private readonly List<KeyValuePair<string, IMetadataContainer>> innerContainers = new List<KeyValuePair<string, IMetadataContainer>>();
        private readonly IMetadataContainer baseContainer;
        private IMetadataEngine engine;

        public CompositeMetadataContainer(string baseKey, IMetadataContainer baseContainer, bool includePlatformMetadataContainer)
        {
            this.baseContainer = baseContainer;
            this.InnerAddContainer(baseKey, baseContainer);
            if (includePlatformMetadataContainer)
            {
                // The platform container is registered under its type's full name and comes right
                // after the base container.
                this.InnerAddContainer(typeof(PlatformMetadataContainer).FullName, this.CreatePlatformContainer());
            }
        }

        public IMetadataContainer BaseContainer
        {
            get { return this.baseContainer; }
        }

        protected IEnumerable<KeyValuePair<string, IMetadataContainer>> InnerContainers
        {
            get { return this.innerContainers; }
        }

        /// <summary>
        /// 加入一个容器，其元数据对象在已有容器之后查找
        /// </summary>
        public void AddContainer(string key, IMetadataContainer container)
        {
            this.InnerAddContainer(key, container);
        }

        protected virtual void InnerAddContainer(string key, IMetadataContainer container)
        {
            lock (this.innerContainers)
            {
                // A container added after the engine is set receives it here; one added earlier
                // receives it when the Engine setter runs.
                container.Engine = this.engine;
                this.innerContainers.Add(new KeyValuePair<string, IMetadataContainer>(key, container));
            }
        }

        /// <summary>
        /// Derived classes can replace the platform container; this is called from the base
        /// constructor, before any derived constructor body has run.
        /// </summary>
        protected virtual IMetadataContainer CreatePlatformContainer()
        {
            return new PlatformMetadataContainer();
        }

        private IMetadataContainer[] Containers
        {
            get
            {
                lock (this.innerContainers)
                {
                    // Returns an array copy, so lookups and loops run outside the lock while
                    // AddContainer may run at the same time.
                    return this.innerContainers.Select(pair => pair.Value).ToArray();
                }
            }
        }

        public IMetadataEngine Engine
        {
            get { return this.engine; }
            set
            {
                this.engine = value;
                foreach (IMetadataContainer container in this.Containers)
                {
                    container.Engine = value;
                }
            }
        }

        private IMetadataContainer FindContainer(string fullName)
        {
            // The first match wins; for example, if both the base and the dynamic container hold
            // X, GetObject returns the base container's X.
            return this.Containers.FirstOrDefault(c => c.HasObject(fullName));
        }

        public bool HasObject(string fullName)
        {
            return this.FindContainer(fullName) != null;
        }

        public IRootMetadataObject GetObject(string fullName)
        {
            IMetadataContainer container = this.FindContainer(fullName);
            return container == null ? null : container.GetObject(fullName);
        }

        public XmlDocument GetObjectDocument(string fullName)
        {
            IMetadataContainer container = this.FindContainer(fullName);
            return container == null ? null : container.GetObjectDocument(fullName);
        }

        public void RefreshObject(string fullName)
        {
            foreach (IMetadataContainer container in this.Containers)
            {
                container.RefreshObject(fullName);
            }
        }

        public void Refresh()
        {
            foreach (IMetadataContainer container in this.Containers)
            {
                container.Refresh();
            }
        }

        public string[] GetFullNames()
        {
            // Null arrays count as empty; names differing only in case collapse to one entry, for
            // example Sales.Order and sales.order.
            return this.Containers.SelectMany(c => c.GetFullNames() ?? new string[0]).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public string[] GetFullNames(RootObjectType objectType)
        {
            return this.Containers.SelectMany(c => c.GetFullNames(objectType) ?? new string[0]).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public void VisitObjects(MetadataVisitAction visitAction)
        {
            this.Visit(visitAction, (c, action) => c.VisitObjects(action));
        }

        public void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType)
        {
            this.Visit(visitAction, (c, action) => c.VisitObjects(action, objectType));
        }

        private void Visit(MetadataVisitAction visitAction, Action<IMetadataContainer, MetadataVisitAction> visit)
        {
            // Shared across all containers, so a name visited in an earlier container is skipped
            // later. For example, with A and B in the base container and b and C in the next one,
            // the visit covers A, B and C.
            HashSet<string> visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            bool cancelled = false;
            foreach (IMetadataContainer container in this.Containers)
            {
                visit(container, (IRootMetadataObject rootObject, ref bool cancel) =>
                {
                    // The container's cancel flag changes only when the visitor actually ran, so a
                    // skipped duplicate never stops the loop.
                    if (visited.Add(rootObject.FullName))
                    {
                        visitAction(rootObject, ref cancelled);
                        cancel = cancelled;
                    }
                });
                // A cancel stops the current container's loop and skips all remaining containers.
                if (cancelled)
                {
                    break;
                }
            }
        }
    }
}
