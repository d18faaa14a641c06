/*
 * Adapts an IEntityInfo to the AbstractType model. Names come from the entity, and property
 * lookups and enumerations wrap each IPropertyInfo in a new MetadataProperty that points back at
 * this type. Fields are not supported. Instance checks go through IMetadataAware, testing the
 * object's metadata entity against the wrapped one.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Validation.Reflection;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;
using VALRELIO.Runtime.Metadata.Validation;

namespace VALRELIO.Runtime.Metadata.Reflection
{
    public class MetadataType : AbstractType
    {
        IEntityInfo _entityInfo;
        public MetadataType(IEntityInfo entity):base(null)
        {
            _entityInfo = entity;
        }

        public new IEntityInfo Native
        {
            get { return (IEntityInfo)InnerNative; }
        }

        public override string Name
        {
            get { return _entityInfo.Name; }
        }

        public override bool IsValid
        {
            get { return IsTypeValid(_entityInfo); }
        }

        protected override object InnerNative
        {
            get { return _entityInfo;}
        }

        public override string FullName
        {
            get
            {
                return _entityInfo.FullName;
            }
        }

        /// <summary>
        /// The indexer's result is wrapped as-is; if it is null, the resulting MetadataProperty
        /// reports IsValid as false.
        /// </summary>
        protected override IProperty InnerGetProperty(string propertyName)
        {
            var propertyInfo = _entityInfo[propertyName];
            return new MetadataProperty(propertyInfo,this);
        }

        protected override IField InnerGetField(string fieldName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each call builds fresh wrappers, so two calls return distinct MetadataProperty instances
        /// for the same property.
        /// </summary>
        public override IProperty[] GetProperties()
        {
            return (from pi in _entityInfo.Properties
                    select new MetadataProperty(pi, this)).ToArray();
        }

        public static bool IsTypeValid(IEntityInfo entityInfo)
        {
            return true;
        }

        /// <summary>
        /// A null property is rejected before IsUpdateable is read; only updateable properties
        /// count as valid.
        /// </summary>
        internal static bool IsPropertyValid(IPropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
                return false;

            if(propertyInfo.IsUpdateable)
                return true;

            return false;

        }
        /// <summary>
        /// True only when the object exposes metadata that is an IEntityInfo and the wrapped entity
        /// is assignable from it; any other object, including null, gives false.
        /// </summary>
        public override bool IsInstanceOf(object o)
        {
            if (o is IMetadataAware)
            {
                var md = ((IMetadataAware)o).GetMetadata();
                if(md is IEntityInfo)
                {
                    return _entityInfo.IsAssignableFrom((IEntityInfo)md);
                }
            }
            return false;
        }
    }
}
