/*
 * Base for containers backed by one metadata storage. It keeps the engine reference, forwards it
 * to the storage, and answers existence and document queries straight from the storage. Caching,
 * refresh and visiting are left to derived classes.
 */
using System.Xml;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Engine.Containers
{
    /// <summary>
    /// 基于元数据存储的容器基类
    /// </summary>
    public abstract class AbstractMetadataContainer : IMetadataContainer
    {
        private IMetadataEngine engine;

        /// <summary>
        /// 容器所属的引擎，同时交给容器的存储
        /// </summary>
        public IMetadataEngine Engine
        {
            get { return this.engine; }
            // Setting the engine also updates the storage when one exists; with no storage, only
            // the field is set.
            set
            {
                this.engine = value;
                if (this.Storage != null)
                {
                    this.Storage.Engine = value;
                }
            }
        }

        protected abstract IMetadataStorage Storage { get; }

        public virtual bool HasObject(string fullName)
        {
            return !string.IsNullOrEmpty(fullName) && this.Storage.HasObject(fullName);
        }

        public abstract IRootMetadataObject GetObject(string fullName);

        public virtual XmlDocument GetObjectDocument(string fullName)
        {
            // There is no cache at this level, so each call asks the storage, which returns null
            // for missing names.
            MetadataPair pair = this.Storage.GetObjectPair(fullName);
            return pair == null ? null : pair.Document;
        }

        public abstract void RefreshObject(string fullName);

        public abstract void Refresh();

        public abstract string[] GetFullNames();

        public abstract string[] GetFullNames(RootObjectType objectType);

        public abstract void VisitObjects(MetadataVisitAction visitAction);

        public abstract void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType);
    }
}
