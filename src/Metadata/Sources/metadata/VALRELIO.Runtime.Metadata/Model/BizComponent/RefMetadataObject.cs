/*
 * Refers to another root metadata object by name and resolves it lazily through Target. The lookup
 * goes through the nearest parent that implements IMetadataEngineAware, found by
 * MetadataUtils.GetParent. The result is cached until MetadataObjectName changes. ObjectType and
 * IsComposite are plain auto-properties that raise no change events.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 引用的元数据
    /// </summary>
    [XStreamAlias("refMetadataObject")]
    public class RefMetadataObject : ValueChangeNotifier, IRefMetadataObject
    {
        private String metadataObjectName;
        public String MetadataObjectName
        {
            get
            {
                return metadataObjectName;
            }
            set
            {
                String old = metadataObjectName;
                metadataObjectName = value;
                // Changing the name drops the cached target so the next Target read resolves the
                // new name; setting the same name keeps the cache.
                if(old != value)
                {
                    this.target = null;
                }
            }
        }

        public RootObjectType ObjectType
        {
            get;
            set;
        }

        public bool IsComposite
        {
            get;
            set;
        }

        [XStreamOmitField]
        private IRootMetadataObject target;

        public IRootMetadataObject Target
        {
            get
            {
                if (this.target == null)
                {
                    // The lock on this instance and the second null check keep concurrent readers
                    // from resolving twice.
                    lock (this)
                    {
                        // A null or empty name, no engine-aware parent, or a null lookup result
                        // leaves target null, so the next read tries again.
                        if (this.target == null && !String.IsNullOrEmpty(this.MetadataObjectName))
                        {
                            IMetadataEngineAware engineAware = VALRELIO.Runtime.Metadata.Utils.MetadataUtils.GetParent<IMetadataEngineAware>(this);
                            if (engineAware != null)
                            {
                                this.target = engineAware.Engine.TryGetObject(this.MetadataObjectName);
                            }
                        }
                    }
                }
                return this.target;
            }
        }
    }
}
