/*
 * Keeps an in-memory cache of root metadata objects in front of an editable storage. Each object
 * is loaded on first request, and the cache is kept in step with adds, removes and saves. Two
 * indexes share the cached entries: a case-insensitive name-to-pair dictionary and a per-type
 * object list. AddToDict and RemoveFromDict update both together, and Refresh clears both. Reads
 * go through GetMetadataPair, which tries the cache and falls back to TryLoadObjectPair; edits
 * write storage and the cache, then raise the matching event.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using System.Linq;
using System.Xml;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    /// <summary>
    /// 可编辑元数据容器.
    /// </summary>
    /// <remarks>
    /// 提供了元数据的增、删、改及(当内存中不存在对应元数据时)延迟加载功能.
    /// </remarks>
    public class EditableMetadataContainer : AbstractEditableMetadataContainer
    {
        private static readonly IGTPLog _logger = VALRELIOLogManager.GetLogger<EditableMetadataContainer>();

        /// <summary>
        /// Cached pairs keyed by full name; lookups ignore case, so "A.B" and "a.b" share one
        /// entry.
        /// </summary>
        private Dictionary<string, MetadataPair> _rootObjectPairs;
        /// <summary>
        /// The same cached objects grouped by root type; a type's list is created on its first add
        /// and stays, possibly empty, after removals until Refresh.
        /// </summary>
        private Dictionary<RootObjectType, IList<IRootMetadataObject>> _objectsByType;

        protected Dictionary<string, MetadataPair> RootObjectPairs
        {
            get { return _rootObjectPairs; }
            
        }

        protected Dictionary<RootObjectType, IList<IRootMetadataObject>> ObjectsByType
        {
            get { return _objectsByType; }
        }

        /// <summary>
        /// 默认构造函数.
        /// </summary>
        public EditableMetadataContainer(IEditableMetadataStorage storage)
            : base(storage)
        {
            _rootObjectPairs = new Dictionary<string, MetadataPair>(StringComparer.OrdinalIgnoreCase);
            _objectsByType = new Dictionary<RootObjectType, IList<IRootMetadataObject>>();
        }

        /// <summary>
        /// 尝试从存储中加载指定全名的元数据.
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        protected MetadataPair TryLoadObjectPair(string fullName)
        {
            _logger.WriteTraceLog(LogLevel.Trace, string.Format("从Storage中加载元数据对象[{0}]", fullName));
            MetadataPair pair = null;
            IMetadataStorage storage = this.Storage;
            // When storage lacks the name, null is returned and nothing is cached, so later
            // lookups for that name go to storage again.
            if (storage.HasObject(fullName))
            {
                pair = storage.GetObjectPair(fullName);
            }
            if (pair != null)
            {
                // The engine is set before AfterLoad runs, and the pair is cached before
                // OnMetadataLoaded fires, so a handler that looks up the same name gets the cached
                // pair instead of loading it again.
                pair.SetEngine(this.Engine);
                pair.AfterLoad();
                this.AddToDict(pair);
                this.OnMetadataLoaded(pair.MetadataObject);
            }

            return pair;
        }

        /// <summary>
        /// 尝试从元数据字典中移除指定的元数据.
        /// </summary>
        /// <param name="fullName"></param>
        protected virtual MetadataPair RemoveFromDict(string fullName)
        {
            // An uncached name gives null and changes nothing; otherwise the removed pair is
            // returned to the caller.
            if (RootObjectPairs.ContainsKey(fullName))
            {
                MetadataPair removedPair = this.RootObjectPairs[fullName];
                // AddToDict creates the type's list whenever it caches a pair, so this lookup
                // finds one for any cached name.
                IList<IRootMetadataObject> rootObjects = this.ObjectsByType[removedPair.ObjectType];
                if (rootObjects != null)
                {
                    rootObjects.Remove(removedPair.MetadataObject);
                }
                this.RootObjectPairs.Remove(fullName);

                return removedPair;
            }

            return null;
        }

        private void SetEngineIfEngineAware(IMetadataEngine engine, IRootMetadataObject rootObject)
        {
            if (rootObject is IMetadataEngineAware)
            {
                (rootObject as IMetadataEngineAware).Engine = engine;
            }
           
        }

        /// <summary>
        /// 将对象加入到元数据字典中.
        /// </summary>
        /// <param name="pair"></param>
        private void AddToDict(MetadataPair pair)
        {
            if (pair == null)
            {
                return;
            }
            // Dictionary.Add throws ArgumentException if the name, in any case, is already cached;
            // SaveObject removes the old entry first for this reason.
            _rootObjectPairs.Add(pair.FullName, pair);
            this.SetEngineIfEngineAware(this.Engine, pair.MetadataObject);
            IList<IRootMetadataObject> rootObjects;
            // TryGetValue leaves rootObjects null when the type has no list yet.
            this.ObjectsByType.TryGetValue(pair.ObjectType, out rootObjects);
            if (rootObjects == null)
            {
                rootObjects = new List<IRootMetadataObject>();
                this.ObjectsByType.Add(pair.ObjectType, rootObjects);
            }
            // The type list is checked by object equality, apart from the name key, so the same
            // object arriving again only logs a warning instead of being listed twice.
            if (rootObjects.Contains(pair.MetadataObject) == true)
            {
                _logger.WriteTraceLog(LogLevel.Warn, string.Format("引擎中已存在要加入的元数据对象[{0}]", pair.FullName));
            }
            else
            {
                rootObjects.Add(pair.MetadataObject);
                _logger.WriteTraceLog(LogLevel.Trace, string.Format("元数据对象[{0}]加入到引擎中", pair.FullName));
            }

        }
        
        #region IMetadataContainer 成员

        public override IRootMetadataObject GetObject(string fullName)
        {
            // Returns null when the name is neither cached nor found in storage.
            MetadataPair pair = GetMetadataPair(fullName);
            if (pair != null)
            {
                return pair.MetadataObject;
            }

            return null;
        }

        private MetadataPair GetMetadataPair(string fullName)
        {
            MetadataPair pair;

            // 先到内存中查找
            if (_rootObjectPairs.TryGetValue(fullName, out pair))
            {
                return pair;
            }
            else
            {

                // On a cache miss, a successful load also caches the pair; for example, the first
                // GetObject("X") reads storage and the second returns the cached pair.
                pair = TryLoadObjectPair(fullName);
                return pair;
            }
        }

        public override XmlDocument GetObjectDocument(string fullName)
        {
            // Uses the same lookup as GetObject, so asking for the document also loads and caches
            // the object.
            MetadataPair pair = GetMetadataPair(fullName);
            if (pair != null)
            {
                return pair.Document;
            }

            return null;
        }

        public override bool HasObjectInCache(string fullName)
        {
            // Checks memory only; unlike HasObject it never consults storage.
            return this._rootObjectPairs.ContainsKey(fullName);
        }

        public override bool HasObject(string fullName)
        {
            // A cached name answers true without asking storage.
            if (this._rootObjectPairs.ContainsKey(fullName))
            {
                return true;
            }
            else
            {
                return base.HasObject(fullName);
            }
        }

        public override void AddObject(IRootMetadataObject rootObject)
        {
            // Storage is written first; if that throws, the cache and listeners are left
            // unchanged.
            this.EditableStorage.AddObject(rootObject);
            this.AddToDict(new MetadataPair(rootObject));
            OnMetadataAdded(rootObject);
        }

        public override void RemoveObject(string fullName)
        {
			// The cache is cleared first, and uncached names are ignored there; storage removal
			// and the event then run whether or not the object was cached.
			RemoveFromDict(fullName);
			EditableStorage.RemoveObject(fullName);
			OnMetadataRemoved(fullName);
        }


		public override MetadataStorageInfo SaveObject(IRootMetadataObject rootObject)
		{
			// Dropping the old entry replaces whatever instance was cached under this name with
			// rootObject, and keeps AddToDict's Add from throwing.
			this.RemoveFromDict(rootObject.FullName);

			this.AddToDict(new MetadataPair(rootObject));
			// The cache is updated before the storage save, so if saving throws, the cache already
			// holds rootObject and OnMetadataSaved is not raised.
			MetadataStorageInfo storageInfo = this.EditableStorage.SaveObject(rootObject);
			OnMetadataSaved(storageInfo);
			
			return storageInfo;
		}

        public override void RefreshObject(string fullName)
        {
            // Only the cached copy is dropped; storage is untouched, so the next GetObject reloads
            // the object from storage.
            RemoveFromDict(fullName);

            OnMetadataRefreshed(fullName);
        }

        public override void Refresh()
        {
            // Both indexes are emptied before storage reloads, so every later lookup reads the
            // reloaded storage.
            this._rootObjectPairs.Clear();
            this._objectsByType.Clear();
            _logger.WriteTraceLog(LogLevel.Trace, "已清除EditableMetadataContainer中所有的元数据对象");
            this.Storage.Reload();

            this.OnAllMetadataRefreshed();
        }

        public override string[] GetFullNames()
        {
            string[] fullNames = new string[0];

            // Cached names come first, then storage names not yet present; for example, cache {A}
            // and storage {A, B} give {A, B}.
            fullNames = _rootObjectPairs.Values.Select(rootObject => rootObject.FullName).ToArray();
            fullNames = fullNames.Union(this.Storage.GetFullNames()).Distinct().ToArray();

            return fullNames;
        }

        public override string[] GetFullNames(RootObjectType objectType)
        {
            string[] fullNames = new string[0];
 
            IList<IRootMetadataObject> rootObjects;
            // A type with no cached list adds nothing from memory, but the storage names for that
            // type are still merged in.
            if(_objectsByType.TryGetValue(objectType,out rootObjects)&&rootObjects!=null)
            {
                fullNames = rootObjects.Select(rootObject => rootObject.FullName).ToArray();
            }

            fullNames = fullNames.Union(this.Storage.GetFullNames(objectType)).Distinct().ToArray();

            return fullNames;
        }

        public override void VisitObjects(MetadataVisitAction visitAction)
        {
            bool interruptionFlag = false;
            // Names are collected up front, and each GetObject below may load from storage, so a
            // full visit caches every object it can load.
            string[] fullNames = GetFullNames();
            foreach(var fullName in fullNames)
            {
                IRootMetadataObject rootObject = GetObject(fullName);
                // Names that fail to load are skipped without calling the visitor.
                if (rootObject != null)
                {
                    // The visitor sets the ref flag to stop the walk after the current object.
                    visitAction(rootObject, ref interruptionFlag);
                    if (interruptionFlag)
                    {
                        break;
                    }
                }
            }
        }

        public override void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType)
        {
            bool interruptionFlag = false;
            // Same walk as the untyped overload, limited to the names of one root type.
            string[] fullNames = GetFullNames(objectType);
            foreach(var fullName in fullNames)
            {
                IRootMetadataObject rootObject = GetObject(fullName);
                if (rootObject != null)
                {
                    visitAction(rootObject, ref interruptionFlag);
                    if (interruptionFlag)
                    {
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
