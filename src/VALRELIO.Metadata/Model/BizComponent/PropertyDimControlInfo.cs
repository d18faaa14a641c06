/*
 * Ties one property of an authorization target entity, named by PropertyName, to a list of
 * business dimensions. Property resolves that name lazily. It finds the nearest IAuthDataObject
 * parent, takes that parent's TargetEntity, and scans the entity's properties for the first one
 * whose Name equals PropertyName.
 */
using System;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.BizDim;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    [XStreamAlias("propertyDimControlInfo")]
    public class PropertyDimControlInfo : AbstractMetadataObject, IPropertyDimControlInfo
    {
        private string propertyName;
        private NoKeyNotifierList<IBizDimensionInfo> dimensions;

        /// <summary>
        /// This caches the result of Property. It is not serialized, and it is cleared whenever
        /// PropertyName changes to a different value.
        /// </summary>
        [XStreamOmitField()]
        private IPropertyInfo property;

        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                String oldValue = this.propertyName;
                this.propertyName = value;
                if (this.propertyName != oldValue)
                {
                    property = null;
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("PropertyName", oldValue, value);
                }
            }
        }

        public IPropertyInfo Property
        {
            get
            {
                if (property == null)
                {
                    lock (this)
                    {
                        // The search runs under lock(this). A missing parent or target entity
                        // returns null from inside the lock, and a name with no match leaves
                        // property null. In both cases nothing is cached, so the search repeats on
                        // the next read. Null entries are skipped, and names are compared with
                        // string equality, which is case-sensitive.
                        if (property == null && !String.IsNullOrEmpty(this.PropertyName))
                        {
                            IAuthDataObject parentAuth = MetadataUtils.GetParent<IAuthDataObject>(this);
                            if (parentAuth == null)
                            {
                                return null;
                            }

                            IPersistentEntityInfo entity = parentAuth.TargetEntity;
                            if (entity == null)
                            {
                                return null;
                            }
                            IPropertyInfo[] properties = entity.GetAllProperties();
                            foreach (IPropertyInfo info in properties)
                            {
                                if (info != null && info.Name == this.PropertyName)
                                {
                                    property = info;
                                    break;
                                }
                            }
                        }
                    }
                }
                return property;
            }
        }

        public NoKeyNotifierList<IBizDimensionInfo> Dimensions
        {
            get
            {
                return dimensions;
            }
        }

        public PropertyDimControlInfo()
        {
            // The list is created once with this object as owner under the key "dimensions", and
            // Dimensions has no setter.
            dimensions = new NoKeyNotifierList<IBizDimensionInfo>(this, "dimensions");
        }
    }
}
