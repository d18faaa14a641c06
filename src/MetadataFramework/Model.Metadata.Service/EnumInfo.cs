/*
 * Root metadata object for an enumeration, registered and serialized as "enum". It owns an ordered
 * list of enum items and looks items up by value or by name. ObjectType always reports EnumType,
 * matching the RootMetadataObject attribute. Both lookups scan Items from the start and return the
 * first item whose Value or Name matches.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.Enums
{
    [RootMetadataObject("enum", RootObjectType.EnumType)]
    [XStreamAlias("enum")]
    public  class EnumInfo : AbstractRootMetadataObject, IEnumInfo
    {
        private MetadataList<IEnumItemInfo> items;
        private bool isComposite;

        public EnumInfo()
        {
            items = new MetadataList<IEnumItemInfo>(this , "items");
        }

        public override RootObjectType ObjectType
        {
            get
            {
                return RootObjectType.EnumType;
            }
        }

        [IdentificationStringValidator]
        [NotNullOrEmptyValidator]
        [IdentificationStringCSKeywordValidator]
        [MetadataRootObjectNameValidator(RootObjectType.EnumType)]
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

        public IEnumItemInfo GetItemByValue(string value )
        {
            // String equality here is ordinal and case-sensitive. With items valued "1" and "01",
            // GetItemByValue("01") returns only the second; when nothing matches the result is
            // null.
            foreach (var item in Items)
            {
                if (item.Value.Equals(value))
                    return item;
            }

            return null;
        }  

        public IEnumItemInfo GetItemByName(string name)
        {
            foreach (var item in Items)
            {
                // Name matching is likewise exact and case-sensitive; when names are duplicated,
                // the earliest item in list order wins.
                if (item.Name.Equals(name))
                    return item;
            }

            return null;
        }

        /// <summary>
        ///  枚举项
        /// </summary>
        [MetadataListValidator]
        public MetadataList<IEnumItemInfo> Items
        {
            get
            { 
                return this.items; 
            }
        }
           
        /// <summary>
        /// 是否为组合枚举
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is composite; otherwise, <c>false</c>.
        /// </value>
        [System.Obsolete]
        public bool IsComposite
        {
            get
            {
                return isComposite;
            }
            // Unlike the other properties, this setter assigns without any change notification.
            set
            {
                this.isComposite = value;  
            }
        }  
    }
}
