/*
 * Maps a control to a persistent entity and one of that entity's link properties, storing only
 * their names and resolving the objects on demand. TargetEntity finds the entity through the
 * metadata engine of the nearest IMetadataEngineAware ancestor. RelatedProperty then searches that
 * entity's link properties by name. Changing EntityFullName discards the related property name and
 * both cached objects, so set the entity name first and the property name second.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    [XStreamAlias("dataObjectMappingControlInfo")]
    public class DataObjectMappingControlInfo : AbstractMetadataObject, IDataObjectMappingControlInfo
    {
        /// <summary>
        /// Only these two name fields are serialized; the resolved objects below are omitted and
        /// looked up again when first read.
        /// </summary>
        private string entityFullName;
        private string relatedPropertyName;

        [XStreamOmitField()]
        private IPersistentEntityInfo targetEntity;

        [XStreamOmitField()]
        private ILinkPropertyInfo relatedProperty;

        public string EntityFullName
        {
            get
            {
                return entityFullName;
            }
            set
            {
                String oldValue = this.entityFullName;
                this.entityFullName = value;
                // A different entity name also clears the property name, because that name pointed
                // into the old entity's link properties. Assigning the same name keeps everything
                // cached.
                if (oldValue != entityFullName)
                {
                    this.targetEntity = null;
                    this.relatedPropertyName = null;
                    this.relatedProperty = null;
                }
                // The notification is raised whether or not the value actually changed.
                if (NotifyEnabled)
                {
                    OnPropertyChanged("EntityFullName", oldValue, value);
                }
            }
        }

        public IPersistentEntityInfo TargetEntity
        {
            get
            {
                // The check is repeated under the lock so concurrent readers resolve only once. A
                // failed lookup leaves null and is retried on the next read. Lookups fail when
                // there is no name, no engine-aware parent, or an object that is not an
                // IPersistentEntityInfo.
                if (targetEntity == null)
                {
                    lock (this)
                    {
                        if (targetEntity == null && !String.IsNullOrEmpty(this.EntityFullName))
                        {
                            IMetadataEngineAware parent = MetadataUtils.GetParent<IMetadataEngineAware>(this);
                            if (parent != null)
                            {
                                targetEntity = parent.Engine.TryGetObject(this.EntityFullName) as IPersistentEntityInfo;
                            }
                        }
                    }
                }
                return targetEntity;
            }
        }

        public string RelatedPropertyName
        {
            get
            {
                return relatedPropertyName;
            }
            set
            {
                String oldValue = this.relatedPropertyName;
                this.relatedPropertyName = value;
                if (oldValue != relatedPropertyName)
                {
                    this.relatedProperty = null;
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RelatedPropertyName", oldValue, value);
                }
            }
        }

        public ILinkPropertyInfo RelatedProperty
        {
            get
            {
                // Without a resolvable entity the cached property is dropped, so a property is
                // never returned once its entity cannot be found.
                if (this.TargetEntity == null)
                {
                    this.relatedProperty = null;
                    return null;
                }

                if (relatedProperty == null)
                {
                    lock (this)
                    {
                        if (relatedProperty == null && !String.IsNullOrEmpty(this.RelatedPropertyName) && TargetEntity != null)
                        {
                            ILinkPropertyInfo[] properties = TargetEntity.GetAllLinkProperties();
                            // The first link property whose name matches exactly (case-sensitive)
                            // wins, and null entries are skipped. If nothing matches, the cache
                            // stays null and every later read scans again.
                            foreach(ILinkPropertyInfo info in properties)
                            {
                                if(info != null && info.Name == RelatedPropertyName)
                                {
                                    this.relatedProperty = info;
                                    break;
                                }
                            }
                        }
                    }
                }

                return relatedProperty;
            }
        }
    }
}
