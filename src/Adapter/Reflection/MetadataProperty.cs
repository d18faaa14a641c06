/*
 * Wraps an IPropertyInfo from entity metadata as an IProperty member of its MetadataType. Name and
 * native object come straight from the wrapped info, and validity is delegated to
 * MetadataType.IsPropertyValid, which accepts only non-null, updateable properties.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Validation.Reflection;

namespace VALRELIO.Runtime.Metadata.Reflection
{
    public class MetadataProperty : AbstractMember, IProperty
    {
        IPropertyInfo _propertyInfo;        
        public MetadataProperty(IPropertyInfo propertyInfo, MetadataType declaringType)
            : base(declaringType)
        {
            _propertyInfo = propertyInfo;
        }

        /// <summary>
        /// Casts whatever InnerNative returns, which here is always the wrapped IPropertyInfo.
        /// </summary>
        public new IPropertyInfo Native
        {
            get { return (IPropertyInfo)InnerNative; }
        }

        public override string Name
        {
            get { return _propertyInfo.Name; }
        }

        protected override object InnerNative
        {
            get { return _propertyInfo; }
        }

        public override bool IsValid
        {
            get { return MetadataType.IsPropertyValid(_propertyInfo); }
        }
    }
}
