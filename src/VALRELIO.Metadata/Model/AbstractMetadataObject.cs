/*
 * Base for metadata objects that carries a name, a lazily created multilingual alias and
 * description, user-defined and inherited flags, and a lazily created extension data list. Every
 * setter writes its backing field and, when NotifyEnabled is true, raises OnPropertyChanged with
 * the old and new values. Only Name first raises OnPropertyChanging, which can cancel the change.
 * A rename must also be accepted by an owning IMetadataList, which rekeys the object before the
 * field is written. AfterLoad, reached through IMetadataObject, forwards to OnAfterLoad so
 * subclasses can set up data after deserialization.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model
{
    public abstract class AbstractMetadataObject : ValueChangeNotifier, IMetadataObject
    {
        /// <summary>
        /// 元数据对象的标识符
        /// </summary>
        private String name;
        /// <summary>
        /// 是否为用户自定义的元数据
        /// </summary>
        private Boolean isUserDefine;

        /// <summary>
        /// 是否为继承而来的元数据(只要从子系统中继承的展现模型、元数据实体定义等，该值均为TRUE)
        /// </summary>
        private bool isInherited;

        /// <summary>
        /// Alias, description and extData stay null until their getters first run. Each getter then
        /// creates the object with this instance as owner and a fixed field key.
        /// </summary>
        private MultilingualField alias;
        private MultilingualField description;
        private ExtendDataList extData;

        /// <summary>
        /// These three lock objects are static, so lazy creation of a given field is serialized
        /// across every instance, not per object. Each lock is held only while the object is being
        /// created.
        /// </summary>
        private static Object aliasSyncObject = new Object();
        private static Object descSyncObject = new Object();
        private static Object extSyncObject = new Object();

        /// <summary>
        /// Each object starts with a placeholder name of the form "name_" followed by the absolute
        /// value of the hash of a new GUID string, so a fresh object already has a non-empty Name.
        /// </summary>
        protected AbstractMetadataObject()
        {
            this.name = "name_" + Math.Abs(Guid.NewGuid().ToString("N").GetHashCode());
        }

        #region IMetadataObject 成员

        /// <summary>
        /// This member is explicit, so callers reach it only through an IMetadataObject reference.
        /// It only forwards to the virtual OnAfterLoad hook.
        /// </summary>
        void IMetadataObject.AfterLoad()
        {
            this.OnAfterLoad();
        }

        /// <summary>
        /// 用于设定对象的Load后的操作。目前仅支持对象在序列化完成后需要初始化某些数据的操作
        /// </summary>
        protected virtual void OnAfterLoad()
        {
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [IdentificationStringValidator]
        [NotNullOrEmptyValidator]
        [MetadataNameValidator(50)]
        public virtual String Name
        {
            get
            {
                return name;
            }
            set
            {
                // Assigning the current value returns at once, so no events fire and the owner
                // list is not asked to rekey.
                if (name == value)
                {
                    return;
                }

                String oldValue = name;

                // Listeners can veto the change before anything is modified. A cancelled change
                // leaves both the name and the owner's key untouched.
                if (NotifyEnabled)
                {
                    Boolean cancelled;
                    OnPropertyChanging("Name", oldValue, value, out cancelled);
                    if (cancelled)
                    {
                        return;
                    }
                }

                // When the owner field holds an IMetadataList, ChangeItemKey must succeed before
                // the field is written. If it returns false, the rename is dropped without a
                // changed event, which keeps the list key and the name in step.
                IMetadataList owner = this.owner as IMetadataList;
                if (owner != null)
                {
                    if (!owner.ChangeItemKey(this, value))
                    {
                        return;
                    }
                }

                name = value;

                if (NotifyEnabled)
                {
                    OnPropertyChanged("Name", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the multilingual alias name field.
        /// the alias can contains whitespaces.
        /// </summary>
        /// <value>The alias.</value>
        [MetadataNameValidator(64)]
        public MultilingualField Alias
        {
            get
            {
                // This is double-checked lazy creation. The field is read once into a local, and
                // the lock is taken only when it is null; the field is then checked again inside
                // the lock, so two threads cannot each create and publish a different alias.
                MultilingualField instance = alias;
                if (instance == null)
                {
                    lock (aliasSyncObject)
                    {
                        instance = alias;
                        if (instance == null)
                        {
                            instance = new MultilingualField(this, "alias");
                            alias = instance;
                        }
                    }
                }
                return instance;
            }
            set
            {
                // With notifications on, the old value is read through the getter, which creates
                // an empty alias if none exists, so the event never reports a null old value. The
                // value is not compared, so assigning the same object still raises an event.
                if (NotifyEnabled)
                {
                    MultilingualField oldValue = Alias;
                    alias = value;
                    OnPropertyChanged("Alias", oldValue, value);
                }
                else
                {
                    alias = value;
                }
            }
        }

        IMultilingualField IMetadataObject.Alias
        {
            get
            {
                return Alias;
            }
            set
            {
                // The cast throws InvalidCastException for any IMultilingualField that is not a
                // MultilingualField; the Description wrapper below casts the same way.
                Alias = (MultilingualField)value;
            }
        }

        /// <summary>
        /// Gets or sets the multilingual description field.
        /// </summary>
        /// <value>The description.</value>
        public MultilingualField Description
        {
            get
            {
                MultilingualField instance = description;
                if (instance == null)
                {
                    lock (descSyncObject)
                    {
                        instance = description;
                        if (instance == null)
                        {
                            instance = new MultilingualField(this, "description");
                            description = instance;
                        }
                    }
                }
                return instance;
            }
            set
            {
                // As with Alias, the old value comes through the lazy getter, so it is never null
                // in the event.
                if (NotifyEnabled)
                {
                    MultilingualField oldValue = Description;
                    description = value;
                    OnPropertyChanged("Description", oldValue, value);
                }
                else
                {
                    description = value;
                }
            }
        }

        IMultilingualField IMetadataObject.Description
        {
            get
            {
                return Description;
            }
            set
            {
                Description = (MultilingualField)value;
            }
        }

        /// <summary>
        /// 是否用户自定义元数据（非子系统）
        /// </summary>
        public Boolean IsUserDefine
        {
            get
            {
                return isUserDefine;
            }
            set
            {
                if (NotifyEnabled)
                {
                    Boolean oldValue = IsUserDefine;
                    isUserDefine = value;
                    OnPropertyChanged("IsUserDefine", oldValue, value);
                }
                else
                {
                    isUserDefine = value;
                }
            }
        }

        /// <summary>
        /// 是否继承（从子系统中继承而来）
        /// </summary>
        public bool IsInherited
        {
            get
            {
                return isInherited;
            }
            set
            {
                if (NotifyEnabled)
                {
                    Boolean oldValue = isInherited;
                    isInherited = value;
                    OnPropertyChanged("IsInherited", oldValue, value);
                }
                else
                {
                    isInherited = value;
                }
            }
        }

        /// <summary>
        /// 扩展数据集合，客户端应用程序可以将其数据存储在该集合中
        /// </summary>
        public IExtendDataList ExtData
        {
            // ExtData has no setter. The list is created once on first access under the shared
            // extSyncObject lock and is never replaced, so callers store their data in the
            // returned list.
            get
            {
                ExtendDataList instance = extData;
                if (instance == null)
                {
                    lock (extSyncObject)
                    {
                        instance = extData;
                        if (instance == null)
                        {
                            instance = new ExtendDataList(this, "extData");
                            extData = instance;
                        }
                    }
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// This returns Name, so it shows the generated placeholder until a real name is assigned.
        /// </summary>
        public override String ToString()
        {
            return this.Name;
        }
    }
}
