/*
 * Holds one authorization binding: a binding type plus the names of a metadata object, page state,
 * page action and service operation. Every setter follows the same pattern. When the inherited
 * NotifyEnabled flag is on, it saves the previous value, writes the field and passes old and new
 * values to OnPropertyChanged. When the flag is off, it only writes the field. The XStreamAlias
 * attribute names the serialized element "authBinding".
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    [XStreamAlias("authBinding")]
    public class AuthBindingInfo : ValueChangeNotifier, IAuthBindingInfo
    {
        /// <summary>
        /// Fields start as null strings and the enum's zero value, and the getters return them as
        /// stored without substituting any default.
        /// </summary>
        private AuthBindingType bindingType;
        private String metadataObjectName;
        private String pageState;
        private String pageAction;
        private String serviceOperation;

        public AuthBindingType BindingType
        {
            get
            {
                return bindingType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value is captured before the write so listeners receive both values;
                    // no equality check is made, so assigning the same value still raises the
                    // change.
                    AuthBindingType old = this.bindingType;
                    this.bindingType = value;
                    this.OnPropertyChanged("BindingType", old, value);
                }
                else
                {
                    this.bindingType = value;
                }
            }
        }
        public String MetadataObjectName
        {
            get
            {
                return metadataObjectName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // Same notify pattern as BindingType: the event fires after the field already
                    // holds the new value, so a listener reading the property sees the new one.
                    String old = this.metadataObjectName;
                    this.metadataObjectName = value;
                    this.OnPropertyChanged("MetadataObjectName", old, value);
                }
                else
                {
                    this.metadataObjectName = value;
                }
            }
        }
        public String PageState
        {
            get
            {
                return pageState;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String old = this.pageState;
                    this.pageState = value;
                    this.OnPropertyChanged("PageState", old, value);
                }
                else
                {
                    this.pageState = value;
                }
            }
        }
        public String PageAction
        {
            get
            {
                return pageAction;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String old = this.pageAction;
                    this.pageAction = value;
                    this.OnPropertyChanged("PageAction", old, value);
                }
                else
                {
                    this.pageAction = value;
                }
            }
        }
        public String ServiceOperation
        {
            get
            {
                return serviceOperation;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String old = this.serviceOperation;
                    this.serviceOperation = value;
                    this.OnPropertyChanged("ServiceOperation", old, value);
                }
                else
                {
                    this.serviceOperation = value;
                }
            }
        }
    }
}
