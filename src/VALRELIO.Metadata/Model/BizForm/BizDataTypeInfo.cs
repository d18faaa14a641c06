/*
 * Holds the data type settings of a business property. These cover its kind, data type, length and
 * scale, default value, enum, data dictionary and expression, reference info, layout spans,
 * format, dimension name, and the display, edit and authorization flags. Each setter captures the
 * old value, writes the field, then raises a changed event when NotifyEnabled is true. There is no
 * cancel step and no equality check, so assigning the same value still raises an event. The
 * constructor's engine is kept only to build a BizRefInfo when the property becomes a reference
 * property.
 */
using System;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    [XStreamAlias("bizDatatypeInfo")]
    public class BizDataTypeInfo : ValueChangeNotifier, IBizDataTypeInfo
    {
        /// <summary>
        /// This is not serialized and is used only by the PropertyType setter when it creates a
        /// BizRefInfo.
        /// </summary>
        [XStreamOmitField()]
        private IMetadataEngine engine;
        private BizPropertyType propertyType;
        private BizDataType dataType;
        private Int32 length;
        private Int32 scale;
        private String defaultValue;
        private String enumName;
        private String dataDictID;
        private String expression;
        private IBizRefInfo bizRefInfo;
        private Int32 colSpan;
        private Int32 rowSpan;
        private String format;
        private String bizDimName;
        public Boolean canModify;
        public Boolean canDisplay;
        private Boolean isAuthControl;

        /// <summary>
        /// The engine may be null, for example when the owning template has no engine yet. It is
        /// passed on as given to any BizRefInfo created later.
        /// </summary>
        public BizDataTypeInfo(IMetadataEngine engine)
        {
            this.engine = engine;
        }

        public BizPropertyType PropertyType
        {
            get
            {
                return propertyType;
            }
            set
            {
                BizPropertyType oldValue = propertyType;
                this.propertyType = value;
                // Switching to RefProperty creates a BizRefInfo only when none exists, so an
                // existing one is kept. Switching away also leaves BizRefInfo in place, so
                // reference settings survive a change to another kind and back. The object is
                // created before the event fires, so listeners already see it set.
                if (value == BizPropertyType.RefProperty && bizRefInfo == null)
                {
                    bizRefInfo = new BizRefInfo(this.engine);
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("PropertyType", oldValue, value);
                }
            }
        }

        public BizDataType DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                BizDataType oldValue = dataType;
                this.dataType = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DataType", oldValue, value);
                }
            }
        }

        public Int32 Length
        {
            get
            {
                return length;
            }
            set
            {
                // Any Int32 is stored as given, including zero or negative values. Length and
                // Scale are independent, and neither is checked against the other.
                Int32 oldValue = length;
                this.length = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Length", oldValue, value);
                }
            }
        }

        public Int32 Scale
        {
            get
            {
                return scale;
            }
            set
            {
                Int32 oldValue = scale;
                this.scale = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Scale", oldValue, value);
                }
            }
        }

        public String DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                // The default is kept as a string whatever DataType is; nothing here parses it or
                // checks it against the data type.
                String oldValue = defaultValue;
                this.defaultValue = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DefaultValue", oldValue, value);
                }
            }
        }

        public String EnumName
        {
            get
            {
                return enumName;
            }
            set
            {
                String oldValue = enumName;
                this.enumName = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("EnumName", oldValue, value);
                }
            }
        }

        public String DataDictID
        {
            get
            {
                return dataDictID;
            }
            set
            {
                String oldValue = dataDictID;
                this.dataDictID = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DataDictID", oldValue, value);
                }
            }
        }

        public String Expression
        {
            get
            {
                return expression;
            }
            set
            {
                String oldValue = expression;
                this.expression = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Expression", oldValue, value);
                }
            }
        }

        public IBizRefInfo BizRefInfo
        {
            get
            {
                return bizRefInfo;
            }
            set
            {
                // Assigning null clears the reference info even while PropertyType is RefProperty.
                // It is created again only when PropertyType is assigned RefProperty.
                IBizRefInfo oldValue = bizRefInfo;
                this.bizRefInfo = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("BizRefInfo", oldValue, value);
                }
            }
        }

        public Int32 ColSpan
        {
            get
            {
                return colSpan;
            }
            set
            {
                // ColSpan and RowSpan accept any Int32; nothing here limits them to a minimum of
                // one.
                Int32 oldValue = colSpan;
                this.colSpan = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("ColSpan", oldValue, value);
                }
            }
        }

        public Int32 RowSpan
        {
            get
            {
                return rowSpan;
            }
            set
            {
                Int32 oldValue = rowSpan;
                this.rowSpan = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RowSpan", oldValue, value);
                }
            }
        }

        public String Format
        {
            get
            {
                return format;
            }
            set
            {
                String oldValue = format;
                this.format = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Format", oldValue, value);
                }
            }
        }

        public String BizDimName
        {
            get
            {
                return bizDimName;
            }
            set
            {
                String oldValue = bizDimName;
                this.bizDimName = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("BizDimName", oldValue, value);
                }
            }
        }

        public Boolean CanModify
        {
            get
            {
                return canModify;
            }
            set
            {
                // The getter and setter use the canModify field, so the property always reads
                // whatever the field holds; CanDisplay works the same way.
                Boolean oldValue = canModify;
                this.canModify = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("CanModify", oldValue, value);
                }
            }
        }

        public Boolean CanDisplay
        {
            get
            {
                return canDisplay;
            }
            set
            {
                Boolean oldValue = canDisplay;
                this.canDisplay = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("CanDisplay", oldValue, value);
                }
            }
        }

        public Boolean IsAuthControl
        {
            get
            {
                return isAuthControl;
            }
            set
            {
                Boolean oldValue = isAuthControl;
                this.isAuthControl = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("IsAuthControl", oldValue, value);
                }
            }
        }
    }
}
