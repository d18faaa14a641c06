/*
 * Describes one authorization-controlled data object: its data object type, authorization type,
 * organization object type, optional mapping control info, and the full name of its target
 * metadata. The target itself is not serialized. TargetEntity looks it up by that full name
 * through the engine of the nearest engine-aware parent, and keeps the result until
 * MetadataObjectFullName changes. Each setter stores its value and raises a changed event only
 * when NotifyEnabled is true.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    [XStreamAlias("authDataObject")]
    public class AuthDataObject : AbstractMetadataObject, IAuthDataObject
    {
        private DataObjectType dataObjectType;
        private AuthorizationType authorizationType;
        private String metadataObjectFullName;
        private String organizationObjectType;
        private IMappingControlInfo mappingInfo;

        /// <summary>
        /// This caches the result of TargetEntity. It is not serialized, so after loading it is
        /// rebuilt from MetadataObjectFullName.
        /// </summary>
        [XStreamOmitField()]
        private IPersistentEntityInfo target;

        /// <summary>
        /// Name is redeclared with new so these validators, including a 50-character limit, apply
        /// when the object is typed as AuthDataObject. Both accessors go through base.Name, so
        /// owner rekeying and events still happen.
        /// </summary>
        [NotNullOrEmptyValidator]
        [StringLengthValidator(50)]
        public new String Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public DataObjectType DataObjectType
        {
            get
            {
                return dataObjectType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    DataObjectType oldValue = dataObjectType;
                    dataObjectType = value;
                    this.OnPropertyChanged("DataObjectType", oldValue, value);
                }
                else
                {
                    this.dataObjectType = value;
                }
            }
        }

        /// <summary>
        /// 权控对象目标元数据，该对象可以是一个实体对象、BO组件对象、业务组件对象等
        /// </summary>
        public IPersistentEntityInfo TargetEntity
        {
            get
            {
                // The lookup runs inside lock(this) with a second null check. An empty full name,
                // no engine-aware parent, or a result that is missing or not an
                // IPersistentEntityInfo all leave target null. A null result is not cached, so the
                // lookup repeats on every read.
                if (target == null)
                {
                    lock (this)
                    {
                        if (target == null && !String.IsNullOrEmpty(this.MetadataObjectFullName))
                        {
                            IMetadataEngineAware parent = MetadataUtils.GetParent<IMetadataEngineAware>(this);
                            if (parent != null)
                            {
                                target = parent.Engine.TryGetObject(this.MetadataObjectFullName) as IPersistentEntityInfo;
                            }
                        }
                    }
                }
                return target;
            }
        }

        /// <summary>
        /// 权控对象目标元数据的名称
        /// </summary>
        public String MetadataObjectFullName
        {
            get
            {
                return metadataObjectFullName;
            }
            set
            {
                // The value is stored before any event, and the change cannot be cancelled. The
                // cached target is cleared only on a real change, so the next TargetEntity read
                // resolves the new name, while setting the same name keeps the cached entity.
                String oldValue = metadataObjectFullName;
                metadataObjectFullName = value;
                if (oldValue != metadataObjectFullName)
                {
                    this.target = null;
                }
                if (NotifyEnabled)
                {
                    this.OnPropertyChanged("MetadataObjectFullName", oldValue, value);
                }
            }
        }

        public AuthorizationType AuthorizationType
        {
            get
            {
                return authorizationType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    AuthorizationType oldValue = authorizationType;
                    authorizationType = value;
                    this.OnPropertyChanged("AuthorizationType", oldValue, value);
                }
                else
                {
                    this.authorizationType = value;
                }
            }
        }

        public IMappingControlInfo MappingInfo
        {
            get
            {
                return mappingInfo;
            }
            set
            {
                if (NotifyEnabled)
                {
                    IMappingControlInfo oldValue = mappingInfo;
                    mappingInfo = value;
                    this.OnPropertyChanged("MappingInfo", oldValue, value);
                }
                else
                {
                    this.mappingInfo = value;
                }
            }
        }

        /// <summary>
        /// 业务组织对象类型
        /// </summary>
        public String OrganizationObjectType
        {
            get
            {
                return organizationObjectType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String oldValue = organizationObjectType;
                    organizationObjectType = value;
                    this.OnPropertyChanged("OrganizationObjectType", oldValue, value);
                }
                else
                {
                    this.organizationObjectType = value;
                }
            }   
        }
    }
}
