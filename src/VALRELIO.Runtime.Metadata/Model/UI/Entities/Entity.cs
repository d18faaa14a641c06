/*
 * Describes one field of a data source: its DataType, owning DataItem, length, and flags and
 * strings such as AllowBlank, PrimaryKey, DefaultValue and ValueExpression. Setters of the
 * metadata-object properties DataItem and DataType pass the old and new object to
 * OnOwnerAwareFieldChanged, then raise a property change only while NotifyEnabled is true. The
 * scalar setters capture the old value, assign and raise OnPropertyChanged when notification is
 * enabled; otherwise they only assign. IsLinkProperty and Length never raise notifications.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("field")]
    public class DataFieldInfo : AbstractMetadataObject, IDataFieldInfo
    {
        private bool isLinkProperty;
        private int length;
        private DataItem dataItem;
        private DataType dataType;
        private bool isI18n;
        private string dateFormat;
        private bool allowBlank;
        private bool isCustomField;
        private bool primaryKey;
        private bool trimBlank;
        private string defaultValue;
        private string valueExpression;
        public DataFieldInfo() : base()
        {
            // The starting DataType goes through the same hook as a later assignment, with null as
            // the old value, so the initial object is reported just as a replacement would be.
            this.dataType = new DataType();
            OnOwnerAwareFieldChanged(null, dataType, "DataType");
        }
        public bool IsLinkProperty
        {
            get
            {
                return isLinkProperty;
            }
            set
            {
                this.isLinkProperty = value;
            }
        }
        public int Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }
        }
        public DataItem DataItem
        {
            get
            {
                return dataItem;
            }
            set
            {//因为为了引用设计Model中加的引用属性，在属性改变时，不再同时改变Data中相关值
                // The old reference is taken before the assignment so the hook and the change
                // event both receive the replaced object; the hook runs whether or not
                // notification is enabled.
                DataItem old = dataItem;
                this.dataItem = value;
                OnOwnerAwareFieldChanged(old, value,"DataItem");
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("DataItem", old, value);
                }
            }
        }
        public DataType DataType
        {
            get
            {
                return this.dataType;
            }
            set
            {
                DataType old = this.dataType;
                this.dataType = value;
                OnOwnerAwareFieldChanged(old, value, "DataType");
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("DataType", old, value);
                }
            }
        }

        public bool IsI18n
        {
            get
            {
                return this.isI18n;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    // The old value has to be read before the assignment; reading it afterwards
                    // would pass the new value as both old and new.
                    bool oldValue = this.isI18n;
                    this.isI18n = value;
                    this.OnPropertyChanged("IsI18n", oldValue, value);
                }
                else
                {
                    this.isI18n = value;
                }
            }
        }

        public string DateFormat
        {
            get
            {
                return this.dateFormat;
            }
            set
            {

                if (this.NotifyEnabled)
                {
                    // The DateFormat getter returns the field unchanged, so reading through it
                    // here still yields the value from before the assignment.
                    string oldValue = this.DateFormat;
                    this.dateFormat = value;
                    this.OnPropertyChanged("DateFormat", oldValue, value);
                }
                else
                {
                    this.dateFormat = value;
                }
            }
        }
        public bool AllowBlank
        {
            get
            {
                return this.allowBlank;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    bool oldValue = this.AllowBlank;
                    this.allowBlank = value;
                    this.OnPropertyChanged("AllowBlank", oldValue, value);
                }
                else
                {
                    this.allowBlank = value;
                }
            }
        }

        public bool IsCustomField
        {
            get
            {
                return this.isCustomField;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    bool oldValue = this.IsCustomField;
                    this.isCustomField = value;
                    this.OnPropertyChanged("IsCustomField", oldValue, value);
                }
                else
                {
                    this.isCustomField = value;
                }
            }
        }
        /// <summary>
        /// Setting PrimaryKey does not touch AllowBlank or any other flag; each flag is stored and
        /// reported on its own.
        /// </summary>
        public bool PrimaryKey
        {
            get { return primaryKey; }
            set
            {
                if (this.NotifyEnabled)
                {
                    bool oldValue = this.PrimaryKey;
                    this.primaryKey = value;
                    this.OnPropertyChanged("PrimaryKey", oldValue, value);
                }
                else
                {
                    this.primaryKey = value;
                }
            }
        }

        public bool TrimBlank
        {
            get { return trimBlank; }
            set
            {
                if (this.NotifyEnabled)
                {
                    bool oldValue = this.TrimBlank;
                    this.trimBlank = value;
                    this.OnPropertyChanged("TrimBlank", oldValue, value);
                }
                else
                {
                    this.trimBlank = value;
                }
            }
        }


        public string DefaultValue
        {
            get
            {
                return this.defaultValue;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    string oldValue = this.defaultValue;
                    this.defaultValue = value;
                    this.OnPropertyChanged("DefaultValue", oldValue, value);
                }
                else
                {
                    this.defaultValue = value;
                }
            }
        }
        /// <summary>
        /// Stored as plain text; nothing in this class parses or checks the expression.
        /// </summary>
        public string ValueExpression
        {
            get
            {
                return this.valueExpression;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    string oldValue = this.valueExpression;
                    this.valueExpression = value;
                    this.OnPropertyChanged("ValueExpression", oldValue, value);
                }
                else
                {
                    this.valueExpression = value;
                }
            }
        }
    }
}
