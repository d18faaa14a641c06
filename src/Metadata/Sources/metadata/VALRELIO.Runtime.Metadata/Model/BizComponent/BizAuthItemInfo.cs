/*
 * Represents an authorization item configured in the model: a name, a label, a group, a list of
 * bindings, and two settings kept in the inherited ExtData store. Label falls back to Read while
 * its stored value is zero. The two ExtData-backed properties fall back to constants when their
 * key is absent. The bindings list is created in the constructor with this object as owner, so
 * Bindings is never null.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 业务授权分类节点 在模型中指定的授权项信息
    /// </summary>
    [XStreamAlias("bizAuthItem")]
    public class BizAuthItemInfo : AbstractMetadataObject, IBizAuthItemInfo
    {
        /// <summary>
        /// XStreamOmitField keeps these constants out of serialized output; they are only returned
        /// when the matching ExtData key is missing.
        /// </summary>
        [XStreamOmitField]
        private const string FILTER_BY_PROPERTY = "FilterByProperty";
        [XStreamOmitField]
        private const string DATAOBJECTTYPE_ENTITY = "Entity";

        /// <summary>
        /// Overridden to attach validators: the name must be non-empty and at most 50 characters;
        /// get and set pass through to the base.
        /// </summary>
        [NotNullOrEmptyValidator(), StringLengthValidator(50)]
        public override string Name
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
        private AuthItemLabel label;
        private String group;
        private NoKeyNotifierList<IAuthBindingInfo> bindings;
        public BizAuthItemInfo()
        {
            // Created eagerly with owner this and name "bindings", so Bindings can be filled
            // straight after construction.
            this.bindings = new NoKeyNotifierList<IAuthBindingInfo>(this, "bindings");
        }

        public AuthItemLabel Label
        {
            get
            {
                // Zero means the label was never set or was set to zero; the getter then writes
                // Read into the field directly, without a change event, so zero is never returned.
                if (this.label == 0)
                {
                    this.label = AuthItemLabel.Read;
                }
                return label;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // Captured before the write so the event carries old and new values; a stored
                    // zero shows up here as the old value, not Read.
                    AuthItemLabel old = this.label;
                    this.label = value;
                    this.OnPropertyChanged("Label", old, value);
                }
                else
                {
                    this.label = value;
                }
            }
        }

        public String Group
        {
            get
            {
                return group;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String old = this.group;
                    this.group = value;
                    this.OnPropertyChanged("Group", old, value);
                }
                else
                {
                    this.group = value;
                }
            }
        }

        public NoKeyNotifierList<IAuthBindingInfo> Bindings
        {
            get
            {
                return this.bindings;
            }
        }

         public string AuthorizationType
         {
             get
             {
                 // The value lives in ExtData under S_FilterStyle; with no such key the getter
                 // returns FilterByProperty.
                 if (this.ExtData.HasExtendData("S_FilterStyle"))
                 {
                     return this.ExtData.GetValue("S_FilterStyle");
                 }
                 return FILTER_BY_PROPERTY;
             }
             set
             {
                 // Compares against the effective value, default included, so assigning
                 // "FilterByProperty" to an item with no stored key writes nothing and raises
                 // nothing. Unlike the field-backed setters, ExtData is written even when
                 // NotifyEnabled is off; only the event depends on the flag.
                 string old = this.AuthorizationType;
                 if (value != old)
                 {
                     this.ExtData.SetValue("S_FilterStyle", value);
                     if (NotifyEnabled)
                     {
                         this.OnPropertyChanged("AuthorizationType", old, value);
                     }
                 }
             }
         }

         public string DataObjectType
         {
             get
             {
                 if (this.ExtData.HasExtendData("S_DataObjectType"))
                 {
                     return this.ExtData.GetValue("S_DataObjectType");
                 }
                 return DATAOBJECTTYPE_ENTITY;
             }
             set
             {
                 // Same rule keyed on S_DataObjectType with default "Entity": setting "Entity" on
                 // an item without the key changes nothing, while any other value is stored and,
                 // with notifications on, reported.
                 string old = this.DataObjectType;
                 if (value != old)
                 {
                     this.ExtData.SetValue("S_DataObjectType", value);
                     if (NotifyEnabled)
                     {
                         this.OnPropertyChanged("DataObjectType", old, value);
                     }
                 }
             }
         }
    }
}
