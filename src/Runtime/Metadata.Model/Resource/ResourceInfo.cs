/*
 * Defines the resource root metadata object and its item definitions. ResourceInfo reports
 * RootObjectType.Resource and owns one list of items. Each ResourceItemInfo carries a multilingual
 * value, a validated name and two flags for use on the server or the client. Every setter follows
 * one pattern: when NotifyEnabled is true it keeps the old value, stores the new one and passes
 * both to OnPropertyChanged; otherwise it only stores.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
namespace VALRELIO.Runtime.Metadata.Model.Resource
{
    [RootMetadataObject("resource", RootObjectType.Resource)]
    [XStreamAlias("resource")]
    public class ResourceInfo : AbstractRootMetadataObject, IResourceInfo
    {
        private MetadataList<IResourceItemInfo> items;

        public ResourceInfo()
        {
            // The list is built with this object as owner and "items" as its name. Items has no
            // setter, so this instance is the one list the object exposes.
            items = new MetadataList<IResourceItemInfo>(this, "items");
        }

        public override RootObjectType ObjectType
        {
            get { return RootObjectType.Resource; }
        }

        /// <summary>
        /// The items of the Resource.
        /// </summary>
        [Validation.Validators.Entity.MetadataListValidator]
        public MetadataList<IResourceItemInfo> Items
        {
            get { return items; }
        }
    }

    /// <summary>
    /// Resource Item Definition
    /// </summary>
    [XStreamAlias("resourceItem")]
    public class ResourceItemInfo : AbstractMetadataObject, IResourceItemInfo
    {
        private MultilingualField value;

        public ResourceItemInfo()
        {
            value = new MultilingualField();
            // New items start as server-side only: UsedInServer is true and UsedInClient is false.
            usedInServer = true;
            usedInClient = false;
        }

        /// <summary>
        /// value of multi language support
        /// </summary>
        public MultilingualField Value
        {
            get { return value; }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value is read before the field is overwritten so the change event
                    // can report both values.
                    MultilingualField old = Value;
                    this.value = value;
                    OnPropertyChanged("Value", old, value);
                }
                else
                    this.value = value;

            }
        }

        /// <summary>
        /// Name is redeclared with new only to attach validators: required, at most 50 characters,
        /// and an identification string. The value is still stored in the base Name.
        /// </summary>
        [VALRELIO.Runtime.Validation.Validators.NotNullOrEmptyValidator]
        [VALRELIO.Runtime.Validation.Validators.StringLengthValidator(50)]
        [Validation.Validators.Entity.IdentificationStringValidator]
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        private bool usedInServer;
        public bool UsedInServer
        {
            get { return usedInServer; }
            set
            {
                if (NotifyEnabled)
                {
                    bool old = UsedInServer;
                    usedInServer = value;
                    OnPropertyChanged("UsedInServer", old, value);
                }
                else
                    usedInServer = value;
            }
        }

        private bool usedInClient;
        public bool UsedInClient
        {
            get { return usedInClient; }
            set
            {
                if (NotifyEnabled)
                {
                    bool old = this.UsedInClient;
                    this.usedInClient = value;
                    OnPropertyChanged("UsedInClient", old, value);
                }
                else
                    this.usedInClient = value;
            }
        }

       
    }
}
