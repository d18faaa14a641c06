/*
 * Wraps one metadata property so a business form can edit it in business terms such as kind,
 * business data type and reference settings. Most getters read live from the target property or
 * its ExtData. The setters for kind, data type, length, scale, default value, enum, dictionary,
 * expression and reference items only cache a value and raise a change notification. ResetDataType
 * then writes the cached values back to the target in two stages: SetPropertyType records the
 * kind, and BizDataTypeToDataType sets the base type and storage details. Flags such as CanModify,
 * CanDisplay, IsAuthControl and BizDimension are written straight to ExtData, and alias map
 * changes are forwarded as this object's own MapChanged events.
 */
using System.Xml.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using System.Linq;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务实体属性信息类
    /// </summary>
    public class BizPropertyInfo : ValueChangeNotifier, IBizPropertyInfo, IOwnerAware
    {
        /// <summary>
        /// Owning business entity; the constructor takes its Engine, and RefEntity looks up its
        /// reference by name in its RefEntities.
        /// </summary>
        private BizEntityInfo bizEntity;
        private IMetadataEngine engine;
        /// <summary>
        /// Metadata property that every read and write goes through; most members use it without a
        /// null check.
        /// </summary>
        private IPropertyInfo targetProperty;
        /// <summary>
        /// Chosen in the constructor by BizFormUtils.GetBizPropertyType and afterwards changed only
        /// through PropertyType; it decides which branch both ResetDataType stages take and which
        /// lazy getters read from the target.
        /// </summary>
        private BizPropertyType propertyType;

        /// <summary>
        /// The setters do not touch the target, so set PropertyType and the related values first
        /// and then call this to apply them.
        /// </summary>
        public void ResetDataType()
        {
            SetPropertyType();
        }

        /// <summary>
        /// The first five values are stored under the ExtData key "S_BizPropertySrc" to record the
        /// property's kind; the Biz* values below are stored under "S_BizPropertyType" to mark
        /// special business types.
        /// </summary>
        public const string EnumProperty = "EnumProperty";
        public const string DataDictProperty = "DataDictProperty";
        public const string RefProperty = "RefProperty";
        public const string CalcProperty = "CalcProperty";
        public const string ManualInputProperty = "ManualInputProperty";
        public const string BizDateTime = "BizDateTime";
        public const string BizPrice = "BizPrice";
        public const string BizAmount = "BizAmount";
        public const string BizQuantity = "BizQuantity";
        public const string BizPhoto = "BizPhoto";
        public const string BizRemark = "BizRemark";

        /// <summary>
        /// isUserDefine is computed once on the first IsUserDefine read; _initUserDefine records
        /// that it has been computed and is left out of XStream serialization.
        /// </summary>
        private bool isUserDefine = false;
        private bool isAuthControl = false;
        [XStreamOmitField]
        private bool _initUserDefine = false;

        /// <summary>
        /// Subscribes to the alias's MapChanged so that alias edits reach this object's listeners
        /// through RefPropertyInfoAlias_MapChanged.
        /// </summary>
        public BizPropertyInfo(BizEntityInfo bizEntity, IPropertyInfo propertyInfo)
        {
            this.bizEntity = bizEntity;
            this.engine = bizEntity.Engine;
            targetProperty = propertyInfo;
            if (targetProperty != null && targetProperty.Alias != null)
            {
                ((IValueChangeNotifier)targetProperty.Alias).MapChanged -= new MapChangedEventHandler(RefPropertyInfoAlias_MapChanged);
                ((IValueChangeNotifier)targetProperty.Alias).MapChanged += new MapChangedEventHandler(RefPropertyInfoAlias_MapChanged);
            }
            propertyType = BizFormUtils.GetBizPropertyType(targetProperty);
            //先读出目标属性的数据类型、长度、精度和默认值，ResetDataType时不会用默认值覆盖它们
            dataType = DataType;
            length = Length;
            scale = Scale;
            defaultValue = DefaultValue;
        }

        /// <summary>
        /// Records the kind-specific data, clears the cached fields of every other kind, and then
        /// calls BizDataTypeToDataType. Example: switching a manual-input property with default "0"
        /// to EnumProperty sets the type to VALRELIOEnum named by enumName and nulls defaultValue,
        /// so the final stage writes a null default.
        /// </summary>
        private void SetPropertyType()
        {
            switch (propertyType)
            {
                case BizPropertyType.ManualInputProperty:
					// For this kind the String type is provisional, because BizDataTypeToDataType
					// runs its dataType switch for every kind except Enum and DataDict and
					// replaces it.
					targetProperty.DataType = new DataType(BasicDataType.String);
					targetProperty.ExtData.SetValue("S_BizPropertySrc", ManualInputProperty);
					((targetProperty as IPersistentPropertyInfo)).DefaultValue = defaultValue;
                    break;

                // The five elements are read back one by one by GetRefPropertyConfigElementValue.
                // LinkPropertyName is matched by name against BizEntity.RefEntities when RefEntity
                // is resolved. string.Format turns a null additional value into an empty string.
                case BizPropertyType.RefProperty:
                    XElement configElement = new XElement("RefEntityInfo",
                        new XElement("LinkPropertyName") {Value = RefEntity.Name},
                        new XElement("DisplayProperty") {Value = displayProperty},
                        new XElement("AdditionalProperty") {Value = string.Format("{0}", additionalProperty)},
						new XElement("AdditionalPrefix") { Value = string.Format("{0}", additionalPrefix) },
						new XElement("AdditionalPostfix") { Value = string.Format("{0}", additionalPostfix) }
					);

					targetProperty.ExtData.SetValue("RefPropertyConfig", configElement.ToString());
					targetProperty.ExtData.SetValue("S_BizPropertySrc", RefProperty);
					break;

                case BizPropertyType.EnumProperty:
					// The FullTypeName holds the enum name, and the EnumName getter reads it back
					// from here.
					targetProperty.DataType = new DataType(BasicDataType.VALRELIOEnum);
					targetProperty.DataType.FullTypeName = enumName;
					targetProperty.ExtData.SetValue("S_BizPropertySrc", EnumProperty);
					break;

                case BizPropertyType.DataDictProperty:
					// The FullTypeName holds the dictionary ID, and the DataDictID getter reads it
					// back from here.
					targetProperty.DataType = new DataType(BasicDataType.DataDict);
					targetProperty.DataType.FullTypeName = dataDictID;
					targetProperty.ExtData.SetValue("S_BizPropertySrc", DataDictProperty);
					break;

                case BizPropertyType.CalcProperty:
					(targetProperty as IPersistentPropertyInfo).FormulaValue = expression;
					targetProperty.ExtData.SetValue("S_BizPropertySrc", CalcProperty);
					break;

                default:
                    // Any other kind throws before this method has written anything to the target.
                    throw new System.ArgumentOutOfRangeException();
            }

            // Values that belong to other kinds are cleared so they are not carried into a later
            // switch back. For a ref property, the lazy getters re-read a null field from the
            // stored config.
            if (propertyType != BizPropertyType.RefProperty)
            {
                targetProperty.ExtData.RemoveByKey("RefPropertyConfig");
                displayProperty = null;
                additionalProperty = null;
                additionalPrefix = null;
                additionalPostfix = null;
            }

            if (propertyType != BizPropertyType.CalcProperty)
            {
                expression = null;
            }

            if (propertyType != BizPropertyType.DataDictProperty)
            {
                dataDictID = null;
            }

            if (propertyType != BizPropertyType.EnumProperty)
            {
                enumName = null;
            }

            // Because this runs before BizDataTypeToDataType, every kind except manual input ends
            // up writing a null DefaultValue to the target.
            if (propertyType != BizPropertyType.ManualInputProperty)
            {
                defaultValue = null;
            }

            BizDataTypeToDataType();
        }

        /// <summary>
        /// Resets the multilingual and Unicode flags and the special-type marker before applying
        /// them again, so switching from Text or Remark to another type drops the Unicode flag.
        /// </summary>
        private void BizDataTypeToDataType()
        {
            targetProperty.IsMultilingual = false;
            IPersistentPropertyInfo ppi = targetProperty as IPersistentPropertyInfo;
            if (ppi != null) ppi.IsUnicode = false;

            targetProperty.ExtData.RemoveByKey("S_BizPropertyType");

            // Enum and DataDict keep the DataType set in SetPropertyType, because its FullTypeName
            // holds their enum name or dictionary ID.
            if (propertyType != BizPropertyType.EnumProperty && propertyType != BizPropertyType.DataDictProperty)
            {

                switch (dataType)
                {
                    case BizDataType.Text:
                        // Text and Remark are the only business types that switch IsUnicode on.
                        if (ppi != null) ppi.IsUnicode = true;
                        targetProperty.DataType = new DataType(BasicDataType.String);
                        break;

                    case BizDataType.Date:
                        targetProperty.DataType = new DataType(BasicDataType.DateTime);
                        break;
                    case BizDataType.Decimal:
                        targetProperty.DataType = new DataType(BasicDataType.Decimal);
                        break;
                    case BizDataType.Integer:
                        targetProperty.DataType = new DataType(BasicDataType.Integer);
                        break;
                    case BizDataType.Bool:
                        targetProperty.DataType = new DataType(BasicDataType.Boolean);
                        break;

                    // Quantity, Price and Amount use plain Integer or Double base types, and only
                    // the S_BizPropertyType marker tells them apart from ordinary numbers; Price
                    // and Amount share Double and differ only by their marker.
                    case BizDataType.Quantity:
                        targetProperty.ExtData.SetValue("S_BizPropertyType", BizQuantity);
                        targetProperty.DataType = new DataType(BasicDataType.Integer);
                        break;

                    case BizDataType.Price:
                        targetProperty.ExtData.SetValue("S_BizPropertyType", BizPrice);
                        targetProperty.DataType = new DataType(BasicDataType.Double);
                        break;

                    case BizDataType.Amount:
                        targetProperty.ExtData.SetValue("S_BizPropertyType", BizAmount);
                        targetProperty.DataType = new DataType(BasicDataType.Double);
                        break;

                    case BizDataType.Remark:
                        if (ppi != null) ppi.IsUnicode = true;
                        targetProperty.ExtData.SetValue("S_BizPropertyType", BizRemark);
                        // Remark is stored as StringClob with a BizRemark marker, while Photo is
                        // stored as a plain String marked BizPhoto.
                        targetProperty.DataType = new DataType(BasicDataType.StringClob);
                        break;

                    case BizDataType.Photo:
                        targetProperty.ExtData.SetValue("S_BizPropertyType", BizPhoto);
                        targetProperty.DataType = new DataType(BasicDataType.String);
                        break;

                    case BizDataType.Time:
                        targetProperty.ExtData.SetValue("S_BizPropertyType", BizDateTime);
                        targetProperty.DataType = new DataType(BasicDataType.DateTime);
                        break;

                    case BizDataType.BinaryBlob:
                        targetProperty.DataType = new DataType(BasicDataType.BinaryBlob);
                        break;

                    default:
                        // Any business data type not listed here is rejected with an exception.
                        throw new System.ArgumentOutOfRangeException("不支持的类型");
                }

            }

			// Length, scale and default value exist only on persistent properties, so for other
			// properties nothing more is written.
			if (ppi == null)
				return;

			// Written every time, so the values cached in the constructor or set through the
			// setters overwrite the target's values.
			ppi.Length = length;

            ppi.Scale = scale;

			ppi.DefaultValue = defaultValue;
        }

        /// <summary>
        /// 业务实体元数据对象
        /// </summary>
        public BizEntityInfo BizEntity
        {
            get { return bizEntity; }
        }

        /// <summary>
        /// 属性目标元数据对象
        /// </summary>
        public IPropertyInfo TargetProperty
        {
            get { return targetProperty; }
        }

        /// <summary>
        /// 属性名
        /// </summary>
        public string Name
        {
            // Reads and writes the target's name directly, with no caching.
            get
            {
                return targetProperty.Name;
            }
            set
            {
                string oldValue = targetProperty.Name;
                targetProperty.Name = value;
				if (NotifyEnabled)
				{
					OnPropertyChanged("Name", oldValue, value);
				}
            }
        }

        /// <summary>
        /// 属性别名
        /// </summary>
        public IMultilingualField Alias
        {
            get
            {
                return targetProperty.Alias;
            }
            set
            {
                targetProperty.Alias = value;
            }
        }

        /// <summary>
        /// 属性类型
        /// </summary>
        public BizPropertyType PropertyType
        {
            get
            {
                return propertyType;
            }
            // Only stores the kind and does not call ResetDataType. The notification fires even
            // when the value is unchanged, with old and new equal.
            set
            {
                if (value == BizPropertyType.CalcProperty &&
                    !(targetProperty is IPersistentPropertyInfo))
                {
                    throw new VALRELIOMetadataException("非持久化属性，不能设置为计算类型.");
                }
                BizPropertyType oldValue = propertyType;
                if (propertyType != value)
                {
                    propertyType = value;
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("PropertyType", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 是否用户定义属性
        /// </summary>
        public bool IsUserDefine
        {
            // True when the entity that owns the target property has the same full name as the
            // business entity's target entity. It is computed once and not re-evaluated
            // afterwards.
            get
            {
                if (!_initUserDefine)
                {
                    isUserDefine = targetProperty.Entity.FullName == bizEntity.TargetEntity.FullName;
                    _initUserDefine = true;
                }
                return isUserDefine;
            }
        }

        private string bizDimension;
        /// <summary>
        /// 属性展示类型
        /// </summary>
        public string BizDimension
        {
            get
            {
                // Every read refreshes the cached field from ExtData, so the setter's old value is
                // the last value read, not necessarily the one stored now.
                bizDimension = targetProperty.ExtData.GetValue("BizDimension");
                return bizDimension;
            }
            set
            {
                string oldValue = bizDimension;
				targetProperty.ExtData.SetValue("BizDimension", value);
                if (NotifyEnabled)
                {
                    OnPropertyChanged("BizDimension", oldValue, value);
                }
            }
        }


        public bool canModify;
        private bool canSave;
        public bool canDisplay;
        /// <summary>
        /// 是否允许修改
        /// </summary>
        public bool CanModify
        {
            // The property counts as modifiable unless ExtData holds "false" for CanModify. The
            // setter removes the key for true, so the default state leaves no entry.
            get
            {
                if (targetProperty.ExtData.HasExtendData("CanModify", "false"))
                {
                    canModify = false;
                }
                else
                {
                    canModify = true;
                }
                return canModify;
            }
            set
            {
                bool oldValue = canModify;
                if (value)
                {
                    targetProperty.ExtData.RemoveByKey("CanModify");
                }
                else
                {
                    targetProperty.ExtData.SetValue("CanModify", "false");
                }
                if (NotifyEnabled)
                {
					OnPropertyChanged("CanModify", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 是否允许保存
        /// </summary>
        public bool CanSave
        {
            get
            {
                // Derived each time from whether the target is persistent, and there is no setter.
                canSave = targetProperty is IPersistentPropertyInfo;
                return canSave;
            }
        }

        public bool CanDisplay
        {
            get
            {
                // Uses the same convention as CanModify: CanDisplay is stored only when display is
                // turned off.
                if (targetProperty.ExtData.HasExtendData("CanDisplay", "false"))
                {
                    canDisplay = false;
                }
                else
                {
                    canDisplay = true;
                }
                return canDisplay;
            }
            set
            {
                bool oldValue = canDisplay;
                if (value)
                {
                    targetProperty.ExtData.RemoveByKey("CanDisplay");
                }
                else
                {
                    targetProperty.ExtData.SetValue("CanDisplay", "false");
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("CanDisplay", oldValue, value);
                }
            }
        }

        public bool IsAuthControl
        {
            get
            {
                // Uses the opposite convention: the "S_AuthControl" key is present with "true"
                // only when the property is under access control.
                isAuthControl = targetProperty.ExtData.HasExtendData("S_AuthControl", "true");
                return isAuthControl;
            }
            set
            {
                bool oldValue = isAuthControl;
                if (value)
                {
                    targetProperty.ExtData.SetValue("S_AuthControl", "true");
                }
                else
                {
                    targetProperty.ExtData.RemoveByKey("S_AuthControl");
                }
                if (NotifyEnabled)
                {
                    OnPropertyChanged("IsAuthControl", oldValue, value);
                }
            }
        }
        
        private BizDataType dataType;
        public BizDataType DataType
        {
            get
            {
                // Every read recomputes the value from the target's current type, so reading
                // DataType after a set but before ResetDataType replaces the pending value with
                // the target's current one.
                dataType = BizFormUtils.DataTypeToBizDataType(targetProperty.DataType, targetProperty);
                return dataType;
            }
            set
            {
                BizDataType oldValue = dataType;
                dataType = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DataType", oldValue, value);
                }
            }
        }

        private int length;
        public int Length
        {
            get
            {
                // Same pattern as DataType: on a persistent target each read overwrites a pending
                // set value. On other targets the last set value is kept.
                if (targetProperty is IPersistentPropertyInfo)
                {
                    length = (targetProperty as IPersistentPropertyInfo).Length;
                }
                return length;
            }
            set
            {
                int oldValue = length;
                length = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Length", oldValue, value);
                }
            }
        }

        private int scale;
        public int Scale
        {
            get
            {
                // Same pattern as Length: a persistent target's scale replaces any pending set
                // value on each read.
                if (targetProperty is IPersistentPropertyInfo)
                {
                    scale = (targetProperty as IPersistentPropertyInfo).Scale;
                }
                return scale;
            }
            set
            {
                int oldValue = scale;
                scale = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Scale", oldValue, value);
                }
            }
        }

        private string defaultValue;
        public string DefaultValue
        {
            get
            {
                // Same pattern as Length; SetPropertyType clears this for every kind except manual
                // input before it is applied.
                if (targetProperty is IPersistentPropertyInfo)
                {
                    defaultValue = (targetProperty as IPersistentPropertyInfo).DefaultValue;
                }
                return defaultValue;
            }
            set
            {
                string oldValue = defaultValue;
                defaultValue = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DefaultValue", oldValue, value);
                }
            }
        }

        private IRefEntityInfo refEntity;
        public IRefEntityInfo RefEntity
        {
            get
            {
                // The reference is resolved lazily by matching LinkPropertyName from the config to
                // a RefEntities name. If nothing matches, it stays null and is looked up again on
                // the next read.
                if (refEntity == null && propertyType == BizPropertyType.RefProperty)
                {
                    var linkPropertyName = GetRefPropertyConfigElementValue("LinkPropertyName");
                    refEntity = BizEntity.RefEntities.FirstOrDefault(c => c.Name == linkPropertyName);
                }
                return refEntity;
            }
            set
            {
                IRefEntityInfo oldValue = refEntity;
                refEntity = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RefEntity", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 引用属性显示项
        /// </summary>
        private string displayProperty;
        public string DisplayProperty
        {
            get
            {
                // Reads the config once and then keeps the value; a missing config or element
                // yields "", which is non-null and stops further reads.
                if (displayProperty == null && propertyType == BizPropertyType.RefProperty)
                {
                    displayProperty = GetRefPropertyConfigElementValue("DisplayProperty");
                }
                return displayProperty;
            }
            set
            {
                string oldValue = displayProperty;
                displayProperty = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DisplayProperty", oldValue, value);
                }
            }
        }

        //--------------------------------
        //引用属性附加属性
        private string additionalProperty;
        /// <summary>
        /// 附加属性全路径
        /// </summary>
        public string AdditionalProperty
        {
            get
            {
                // Uses the same lazy read as DisplayProperty, under the AdditionalProperty
                // element.
                if (additionalProperty == null && propertyType == BizPropertyType.RefProperty)
                {
                    additionalProperty = GetRefPropertyConfigElementValue("AdditionalProperty");
                }
                return additionalProperty;
            }
            set
            {
                string oldValue = additionalProperty;
                additionalProperty = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("AdditionalProperty", oldValue, value);
                }
            }
        }

        private string additionalPrefix;
        /// <summary>
        /// 附加属性前缀(自定义显示值中附加属性的显示占位符)
        /// </summary>
        public string AdditionalPrefix
        {
            get
            {
                // Uses the same lazy read as DisplayProperty, under the AdditionalPrefix element.
                if (additionalPrefix == null && propertyType == BizPropertyType.RefProperty)
                {
                    additionalPrefix = GetRefPropertyConfigElementValue("AdditionalPrefix");
                }
                return additionalPrefix;
            }
            set
            {
                string oldValue = additionalPrefix;
                additionalPrefix = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("AdditionalPrefix", oldValue, value);
                }
            }
        }

        private string additionalPostfix;
        /// <summary>
        /// 附加属性后缀(自定义显示值中附加属性的显示占位符)
        /// </summary>
        public string AdditionalPostfix
        {
            get
            {
                // Uses the same lazy read as DisplayProperty, under the AdditionalPostfix element.
                if (additionalPostfix == null && propertyType == BizPropertyType.RefProperty)
                {
                    additionalPostfix = GetRefPropertyConfigElementValue("AdditionalPostfix");
                }
                return additionalPostfix;
            }
            set
            {
                string oldValue = additionalPostfix;
                additionalPostfix = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("AdditionalPostfix", oldValue, value);
                }
            }
        }
        
        private string enumName;
        public string EnumName
        {
            get
            {
                // For an enum property every read takes the name from the target's FullTypeName
                // and overwrites a pending set value; for other kinds it returns the cached field.
                if (propertyType == BizPropertyType.EnumProperty)
                {
                    enumName = targetProperty.DataType.FullTypeName;
                }
                return enumName;
            }
            set
            {
                string oldValue = enumName;
                enumName = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("EnumName", oldValue, value);
                }
            }
        }

        private string dataDictID;
        public string DataDictID
        {
            get
            {
                // Works like EnumName, but only for DataDictProperty.
                if (propertyType == BizPropertyType.DataDictProperty)
                {
                    dataDictID = targetProperty.DataType.FullTypeName;
                }
                return dataDictID;
            }
            set
            {
                string oldValue = dataDictID;
                dataDictID = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("DataDictID", oldValue, value);
                }
            }
        }

        private string expression;
        public string Expression
        {
            get
            {
                // For a calculated property every read takes the target's current formula and
                // overwrites a pending set value.
                if (propertyType == BizPropertyType.CalcProperty)
                {
                    expression = (targetProperty as IPersistentPropertyInfo).FormulaValue;
                }
                return expression;
            }
            set
            {
                string oldValue = expression;
                expression = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Expression", oldValue, value);
                }
            }
        }

        private void RefPropertyInfoAlias_MapChanged(object sender, MapChangedEventArgs e)
        {
            // Re-raises the alias's map change with the same sender and arguments, so listeners of
            // this object see alias edits.
            this.FireMapChanged(sender, e);
        }

        /// <summary>
        /// Returns "" when the config or the element is missing, so callers never get null. A
        /// malformed stored config makes XElement.Parse throw.
        /// </summary>
        private string GetRefPropertyConfigElementValue(string elementName)
        {
            var config = targetProperty.ExtData.GetValue("RefPropertyConfig");
            if (string.IsNullOrEmpty(config))
                return "";
            XElement configElement = XElement.Parse(config);
            XElement a = configElement.Element(elementName);
            if (a != null)
                return a.Value;
            else
                return "";
        }

        /// <summary>
        /// Edits one element of the stored config and saves the whole document back. Example: with
        /// no config, ("DisplayProperty", "Code") stores a RefEntityInfo root with a single
        /// DisplayProperty element holding "Code".
        /// </summary>
        private void SetRefPropertyConfigElementValue(string elementName, string value)
        {
            var config = targetProperty.ExtData.GetValue("RefPropertyConfig");
            if(string.IsNullOrEmpty(config))
                config = "<RefEntityInfo/>";
            XElement configElement = XElement.Parse(config);
            XElement a = configElement.Element(elementName);
            if (a == null)
            {
                a = new XElement(elementName);
                configElement.Add(a);
            }
            a.SetValue(value);

            targetProperty.ExtData.SetValue("RefPropertyConfig", configElement.ToString());
        }
    }
}
