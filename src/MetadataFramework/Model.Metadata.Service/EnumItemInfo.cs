/*
 * A single enum entry, serialized as "enumItem", with a value string and an identifier name.
 * Equality and hashing rest on Name and Value together, so two distinct instances with the same
 * pair compare equal and share a hash.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Validation.Validators;
namespace VALRELIO.Runtime.Metadata.Model.Enums
{
    [XStreamAlias("enumItem")]
    public  class EnumItemInfo : AbstractMetadataObject, IEnumItemInfo
    {
        private string value;

        public EnumItemInfo()
        {

        }

        /// <summary>
        /// 枚举项的值
        /// </summary>
        [StringLengthValidator(20)]
        [NotNullOrEmptyValidator]
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                if (NotifyEnabled)
                {
                    string oldValue = Value;
                    this.value = value;
                    OnPropertyChanged("Value" , oldValue , value );
                }
                else
                {
                    this.value = value;
                }
            }
        }

        /// <summary>
        /// 枚举项的名字
        /// </summary>
        [NotNullOrEmptyValidator]
        [IdentificationStringValidator]
        [IdentificationStringCSKeywordValidator]
        public new string Name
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

        public override int GetHashCode()
        {
            // If either part is null the hash falls back to the base implementation. Otherwise
            // Name's hash is scaled by 29 and Value's hash is added, so swapping name and value
            // generally changes the result.
            if (Name == null || Value == null)
            {
                return base.GetHashCode();
            }
            return 29*Name.GetHashCode() + Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Reference identity returns true before any field comparison.
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IEnumItemInfo))
            {
                return false;
            }
            IEnumItemInfo castOther = (IEnumItemInfo)obj;
            // The static string.Equals treats two nulls as equal, so items whose Name and Value
            // are both null match each other. All other properties are ignored.
            return string.Equals(Name, castOther.Name) &&
                   string.Equals(Value, castOther.Value);
        }
    }
}
