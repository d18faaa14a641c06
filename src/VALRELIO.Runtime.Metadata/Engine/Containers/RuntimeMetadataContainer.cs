/*
 * Serves root metadata objects from one storage through a case-insensitive cache. The first time
 * an object is asked for, it is loaded, given the container's engine, cached and then told it has
 * loaded. One lock covers the cache and every storage call, so concurrent callers load each name
 * at most once until it is refreshed. Names the storage lacks are not cached and are looked up
 * again on each request. Visits take the names from the storage and load each object when it is
 * reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    /// <summary>
    /// 运行时（只读）元数据容器：第一次访问时从存储加载元数据对象并缓存。多个线程可以同时访问
    /// </summary>
    public class RuntimeMetadataContainer : AbstractMetadataContainer
    {
        private readonly IMetadataStorage storage;
        /// <summary>
        /// Keyed case-insensitively, so Sales.Order and sales.order share one cached pair.
        /// </summary>
        private readonly Dictionary<string, MetadataPair> pairs = new Dictionary<string, MetadataPair>(StringComparer.OrdinalIgnoreCase);
        private readonly object syncRoot = new object();

        public RuntimeMetadataContainer(IMetadataStorage storage)
        {
            this.storage = storage;
        }

        protected override IMetadataStorage Storage
        {
            get { return this.storage; }
        }

        public override bool HasObject(string fullName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                return false;
            }
            lock (this.syncRoot)
            {
                // A cached name is answered without touching the storage.
                return this.pairs.ContainsKey(fullName) || this.storage.HasObject(fullName);
            }
        }

        public override IRootMetadataObject GetObject(string fullName)
        {
            MetadataPair pair = this.GetObjectPair(fullName);
            return pair == null ? null : pair.MetadataObject;
        }

        public override XmlDocument GetObjectDocument(string fullName)
        {
            MetadataPair pair = this.GetObjectPair(fullName);
            return pair == null ? null : pair.Document;
        }

        /// <summary>
        /// 从缓存取元数据对象，缓存中没有时从存储加载（加载在锁内完成，同一对象只加载一次）
        /// </summary>
        private MetadataPair GetObjectPair(string fullName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                return null;
            }
            lock (this.syncRoot)
            {
                MetadataPair pair;
                if (this.pairs.TryGetValue(fullName, out pair))
                {
                    return pair;
                }
                // Because loading happens inside the lock, a second thread asking for the same
                // name waits and then finds the cached pair.
                pair = this.storage.GetObjectPair(fullName);
                if (pair != null)
                {
                    // The engine is set before caching, and AfterLoad runs only after the pair is
                    // in the cache. So if AfterLoad looks up the same name on this thread, it gets
                    // this pair instead of loading it again, since the lock is re-entrant.
                    pair.SetEngine(this.Engine);
                    this.pairs[fullName] = pair;
                    pair.AfterLoad();
                }
                return pair;
            }
        }

        public override void RefreshObject(string fullName)
        {
            lock (this.syncRoot)
            {
                // Only the cached pair is dropped; the next access loads the object from the
                // storage again.
                this.pairs.Remove(fullName);
            }
        }

        public override void Refresh()
        {
            lock (this.syncRoot)
            {
                this.pairs.Clear();
                // Clearing and reloading under one lock stops other threads from caching a pair
                // from the old storage contents in between.
                this.storage.Reload();
            }
        }

        public override string[] GetFullNames()
        {
            lock (this.syncRoot)
            {
                // Names come from the storage, not the cache, so objects that were never loaded
                // are listed too.
                return this.storage.GetFullNames();
            }
        }

        public override string[] GetFullNames(RootObjectType objectType)
        {
            lock (this.syncRoot)
            {
                return this.storage.GetFullNames(objectType);
            }
        }

        public override void VisitObjects(MetadataVisitAction visitAction)
        {
            Visit(this.GetFullNames(), visitAction);
        }

        public override void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType)
        {
            Visit(this.GetFullNames(objectType), visitAction);
        }

        private void Visit(IEnumerable<string> fullNames, MetadataVisitAction visitAction)
        {
            bool cancel = false;
            // Select is lazy, so each object loads only when reached and a cancel skips loading
            // the rest. Names whose load returns null are skipped, and the visitor runs outside
            // the lock.
            foreach (IRootMetadataObject rootObject in fullNames.Select(this.GetObject).Where(o => o != null))
            {
                visitAction(rootObject, ref cancel);
                if (cancel)
                {
                    break;
                }
            }
        }
    }
}
