/*
 * Holds a static table that maps each ComponentType to the named properties and default values a
 * component of that type starts with. The static constructor fills the table once, calling one
 * builder method per type. The builders are layered: each starts from the list returned by a more
 * basic builder and appends its own entries with AddProperty, or overrides one with SetProperty.
 * For example, TextField builds on _inputField, which joins _component and _label. GetProperties
 * hands out the stored list itself, while InitProperty copies each entry into a component's own
 * MetadataList with events paused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VALRELIO.Runtime.Metadata.Model.UI.TabView;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 组件类型和属性映射关系
    /// </summary>
    public class CompPropertyRegistry
    {
        /// <summary>
        /// Filled by the static constructor; the field initializer runs before the constructor
        /// body, so the Add calls there find an empty dictionary. Keys must be unique, since
        /// Dictionary.Add throws on a repeated key, and a throw inside a static constructor
        /// surfaces as TypeInitializationException on first use of the class.
        /// </summary>
        private static IDictionary<ComponentType, IList<ComponentPropertyInfo>> propertyRegisted = new Dictionary
            < ComponentType, IList<ComponentPropertyInfo> >();

        /// <summary>
        /// Exposes the live table, not a copy, so anything added or removed through it changes what
        /// GetProperties and InitProperty return for every caller.
        /// </summary>
        public static IDictionary<ComponentType, IList<ComponentPropertyInfo>> PropertyRegisted
        {
            get
            {
                // Recreates the table if the field is null; a table made here is empty and holds
                // none of the entries added in the static constructor.
                if (propertyRegisted == null)
                {
                    propertyRegisted = new Dictionary<ComponentType, IList<ComponentPropertyInfo>>();
                }
                return propertyRegisted;
            }
        }

        /// <summary>
        /// Every builder call returns a fresh list, so types that share a builder get separate
        /// lists with equal contents; DateField, TimePickerField and TimeField each call
        /// DateField(). Changing one list's entries later does not touch the others. A new
        /// ComponentType needs one line here, with a key not used above.
        /// </summary>
        static CompPropertyRegistry()
        {
            propertyRegisted.Add(ComponentType.Button,          Button());
            propertyRegisted.Add(ComponentType.CheckBox,        CheckBox());
            // FormSeparator gets only the three base flags Disabled, Hidden and ReadOnly, with no
            // size or label entries.
            propertyRegisted.Add(ComponentType.FormSeparator,   _component());
            propertyRegisted.Add(ComponentType.TextField,       TextField());
            propertyRegisted.Add(ComponentType.WebEditor,       WebEditor());
            propertyRegisted.Add(ComponentType.NumberField,     NumberField());
            propertyRegisted.Add(ComponentType.TextArea,        TextArea());
            propertyRegisted.Add(ComponentType.HtmlEditor,      HtmlEditor());
            propertyRegisted.Add(ComponentType.LookupField,     LookupField());
            // CustomTriggerField reuses the plain TextField set, so unlike LookupField, DateField
            // and EnumField it has no Editable entry.
            propertyRegisted.Add(ComponentType.CustomTriggerField, TextField());
            propertyRegisted.Add(ComponentType.I18nField,       I18nField());
            propertyRegisted.Add(ComponentType.EnumField,       EnumField());
            propertyRegisted.Add(ComponentType.DictField,       DictField());
            propertyRegisted.Add(ComponentType.ColorField,      ColorField());
            // DisplayField, Label and ToolbarTextItem share the Label set, which rests on _label
            // alone and so carries no Disabled, Hidden or ReadOnly entries.
            propertyRegisted.Add(ComponentType.DisplayField,    Label());
            propertyRegisted.Add(ComponentType.Label,           Label());
            propertyRegisted.Add(ComponentType.CheckboxGroup,   GroupField());
            propertyRegisted.Add(ComponentType.RadioGroup,      GroupField());
            propertyRegisted.Add(ComponentType.IconCombo,       IconCombo());
            propertyRegisted.Add(ComponentType.LinkButton,      Button());
            propertyRegisted.Add(ComponentType.CurrencyField,   CurrencyField());
            propertyRegisted.Add(ComponentType.ComboBox,        ComboBox());
            propertyRegisted.Add(ComponentType.DateField,       DateField());
            propertyRegisted.Add(ComponentType.TimePickerField, DateField());
            propertyRegisted.Add(ComponentType.TimeField,       DateField());
            propertyRegisted.Add(ComponentType.ImageField,      ImageField());
            propertyRegisted.Add(ComponentType.ToolbarSpacer,   ToolbarSpacer());
            propertyRegisted.Add(ComponentType.ToolbarTextItem, Label());
            propertyRegisted.Add(ComponentType.ToolbarView,     BuildView());
            propertyRegisted.Add(ComponentType.EntityView,      BuildEntityView());
            propertyRegisted.Add(ComponentType.GridView,        BuildGridView());
            propertyRegisted.Add(ComponentType.QueryView,       BuildView());
            propertyRegisted.Add(ComponentType.TabView,         BuildTabView());
            propertyRegisted.Add(ComponentType.ChartView,       BuildView());
            propertyRegisted.Add(ComponentType.TreeView,        BuildTreeView());
            propertyRegisted.Add(ComponentType.TreeGridView,    BuildTreeGridView());
            propertyRegisted.Add(ComponentType.CustomView,      BuildView());
            propertyRegisted.Add(ComponentType.WindowView,      BuildWindowView());
            propertyRegisted.Add(ComponentType.ContainerView,   BuildContainerView());
            propertyRegisted.Add(ComponentType.LayoutPart,      BuildLayoutPart());
            propertyRegisted.Add(ComponentType.Page,            BuildPage());
        }

        /// <summary>
        /// Returns the registry's own list for the type, so a caller that edits it changes the
        /// defaults for every later InitProperty call; an unregistered type gives null, not an
        /// empty list.
        /// </summary>
        public static IList<ComponentPropertyInfo> GetProperties(ComponentType componentType)
        {
            if (propertyRegisted.ContainsKey(componentType))
            {
                return propertyRegisted[componentType];
            }
            return null;
        }

        /// <summary>
        /// Appends one new ComponentPropertyInfo per registered entry, in the builder's order.
        /// Existing entries are kept, so calling it twice on one list adds every name twice. An
        /// unregistered type leaves the list untouched and raises no error.
        /// </summary>
        public static void InitProperty(MetadataList<IComponentPropertyInfo> properties, ComponentType componentType)
        {
            if (propertyRegisted.ContainsKey(componentType))
            {
                // Pausing around the loop lets the whole batch be added without per-item events
                // from the MetadataList; the finally block makes EndPauseEvent run even if an Add
                // throws, so the list is not left paused.
                properties.BeginPauseEvent();
                try
                {
                    IList<ComponentPropertyInfo> list = propertyRegisted[componentType];
                    foreach (ComponentPropertyInfo prop in list)
                    {
                        ComponentPropertyInfo clone = new ComponentPropertyInfo();
                        clone.Name = prop.Name;
                        // A cloneable default gets its own copy as the starting Value, so editing
                        // one component's value does not alter the registry's default object;
                        // strings, bools, enums and null are used as they are.
                        if (prop.DefaultValue is ICloneable)
                        {
                            clone.Value = ((ICloneable)prop.DefaultValue).Clone();
                        }
                        else
                        {
                            clone.Value = prop.DefaultValue;
                        }
                        // DefaultValue is not cloned, so every component initialised from this
                        // type refers to the same default object held in the registry.
                        clone.DefaultValue = prop.DefaultValue;
                        properties.Add(clone);
                    }
                }
                finally
                {
                    properties.EndPauseEvent();
                }
            }
        }
        /// <summary>
        /// Appends without checking for an existing entry of the same name, so a builder that adds
        /// a name its base already has ends up with two entries; SetProperty is the way to change
        /// an inherited default.
        /// </summary>
        private static void AddProperty(List<ComponentPropertyInfo> currentProperties, string propertyName, object defaultValue)
        {
            ComponentPropertyInfo prop = new ComponentPropertyInfo();
            prop.Name = propertyName;
            prop.DefaultValue = defaultValue;
            currentProperties.Add(prop);
        }

        /// <summary>
        /// Changes only the first entry whose name matches by ordinal, case-sensitive string
        /// equality; if no entry has that name, nothing is added and nothing is reported. Example:
        /// DateField calls it after _trigerField has added Editable = false, so the DateField list
        /// ends with Editable = true.
        /// </summary>
        private static void SetProperty(List<ComponentPropertyInfo> currentProperties, string propertyName, object defaultValue)
        {
            foreach (ComponentPropertyInfo c in currentProperties)
            {
                if (c.Name == propertyName)
                {
                    c.DefaultValue = defaultValue;
                    break;
                }
            }
        }

        /// <summary>
        /// Page does not start from _component, so it has none of the Disabled, Hidden or ReadOnly
        /// flags; its Width and Height defaults are the strings "640" and "480", while sizes
        /// elsewhere default to the string "0".
        /// </summary>
        private static IList<ComponentPropertyInfo> BuildPage()
        {
            List<ComponentPropertyInfo> currentProperties = new List<ComponentPropertyInfo>();
            AddProperty(currentProperties, "Width", "640");
            AddProperty(currentProperties, "Height", "480");

            AddProperty(currentProperties, "AllowOutput", false);

            AddProperty(currentProperties, "ResourceCss", null);
            AddProperty(currentProperties, "ResourceResx", null);
            AddProperty(currentProperties, "ResourceAction", null);
            AddProperty(currentProperties, "ResourceJs", null);
            AddProperty(currentProperties, "ResourceInclude", null);
            AddProperty(currentProperties, "ResourceRule", null);
            AddProperty(currentProperties, "ResourceFunction", null);

            return currentProperties;
        }

        /// <summary>
        /// LayoutPart starts from _boxComponent, so it has the base flags and size entries plus
        /// Title and AutoScroll, but none of BuildView's Collapsible, Header, Cls or Border.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildLayoutPart()
        {
            List<ComponentPropertyInfo> currentProperties = _boxComponent();
            AddProperty(currentProperties, "Title", new MultilingualField());
            AddProperty(currentProperties, "AutoScroll", false);

            return currentProperties;
        }

        /// <summary>
        /// Tree grids keep every tree and grid entry from BuildBaseTree and add only
        /// MasterColumnID.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildTreeGridView()
        {
            List<ComponentPropertyInfo> currentProperties = BuildBaseTree();
            AddProperty(currentProperties, "MasterColumnID", string.Empty);
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> BuildTreeView()
        {
            List<ComponentPropertyInfo> currentProperties = BuildBaseTree();
            AddProperty(currentProperties, "DisplayField", string.Empty);
            AddProperty(currentProperties, "BranchIcon", string.Empty);
            AddProperty(currentProperties, "LeafIcon", string.Empty);
            AddProperty(currentProperties, "NodeType", string.Empty);
            AddProperty(currentProperties, "NodeIcon", null);
            AddProperty(currentProperties, "RootVisible", true);
            return currentProperties;
        }

        /// <summary>
        /// Chain for trees: _component, _boxComponent, BuildView, BuildGridView, then the key,
        /// parent-key, code, order, level and leaf field names added here, all empty strings, plus
        /// TriState = false.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildBaseTree()
        {
            List<ComponentPropertyInfo> currentProperties = BuildGridView();
            AddProperty(currentProperties, "KeyField", string.Empty);
            AddProperty(currentProperties, "ParentKeyField", string.Empty);
            AddProperty(currentProperties, "FullCodeField", string.Empty);
            AddProperty(currentProperties, "CodeField", string.Empty);
            AddProperty(currentProperties, "OrderField", string.Empty);
            AddProperty(currentProperties, "LevelField", string.Empty);
            AddProperty(currentProperties, "LeafField", string.Empty);
            AddProperty(currentProperties, "TriState", false);
            return currentProperties;
        }

        /// <summary>
        /// Gives EntityView exactly the BuildView set with nothing added.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildEntityView()
        {
            List<ComponentPropertyInfo> currentProperties = BuildView();
            return currentProperties;
        }
        /// <summary>
        /// Grid set: everything from BuildView plus four display flags, all false; TreeView and
        /// TreeGridView reach these through BuildBaseTree.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildGridView()
        {
            List<ComponentPropertyInfo> currentProperties = BuildView();
            AddProperty(currentProperties, "ShowRowNumber", false);
            AddProperty(currentProperties, "ShowSummaryRow", false);
            AddProperty(currentProperties, "HideHeaders", false);
            AddProperty(currentProperties, "MultiSelect", false);
            return currentProperties;
        }

        /// <summary>
        /// ActiveTabIndex is stored as the string "0", whereas TabPosition is an enum value from
        /// the TabView namespace.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildTabView()
        {
            List<ComponentPropertyInfo> currentProperties = BuildView();
            AddProperty(currentProperties, "ActiveTabIndex", "0");
            AddProperty(currentProperties, "TabPosition", VALRELIO.Runtime.Metadata.Model.UI.TabView.TabPosition.Top);
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> BuildContainerView()
        {
            List<ComponentPropertyInfo> currentProperties = BuildView();
            AddProperty(currentProperties, "Layout", string.Empty);
            return currentProperties;
        }

        /// <summary>
        /// Window and container views end with the same entries: the BuildView set plus an empty
        /// Layout.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildWindowView()
        {
            List<ComponentPropertyInfo> currentProperties = BuildView();
            AddProperty(currentProperties, "Layout", string.Empty);
            return currentProperties;
        }

        /// <summary>
        /// Base for every view type: the box component entries followed by the five panel entries
        /// added here. Example order for GridView: Disabled, Hidden, ReadOnly, AutoHeight, Height,
        /// AutoWidth, Width, Collapsible, AutoScroll, Header, Cls, Border, then its own four,
        /// sixteen in all.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildView()
        {
            List<ComponentPropertyInfo> currentProperties = _boxComponent();
            AddProperty(currentProperties, "Collapsible", false);
            AddProperty(currentProperties, "AutoScroll", false);
            AddProperty(currentProperties, "Header", true);
            AddProperty(currentProperties, "Cls", string.Empty);
            AddProperty(currentProperties, "Border", true);
            return currentProperties;
        }

        /// <summary>
        /// WebEditor rests on _label alone, so it has the label entries and its own editor settings
        /// but no Disabled, Hidden, ReadOnly, AllowBlank or EmptyText.
        /// </summary>
        private static IList<ComponentPropertyInfo> WebEditor()
        {
            List<ComponentPropertyInfo> currentProperties = _label();
            AddProperty(currentProperties, "Height", "0");
            AddProperty(currentProperties, "EditorMode", "EDIT");
            AddProperty(currentProperties, "EditorSkin", "office2003");
            AddProperty(currentProperties, "EditorStyle", "standard600");
            AddProperty(currentProperties, "ToolbarHidden", false);
            AddProperty(currentProperties, "StatusBarHidden", false);
            AddProperty(currentProperties, "SizeButtonHidden", false);
            return currentProperties;
        }

        /// <summary>
        /// ImageField also rests on _label, so ReadOnly is added here directly; ImageWidth and
        /// ImageHeight default to the strings "71" and "99".
        /// </summary>
        private static List<ComponentPropertyInfo> ImageField()
        {
            List<ComponentPropertyInfo> currentProperties = _label();
            AddProperty(currentProperties, "ImageWidth", "71");
            AddProperty(currentProperties, "ImageHeight", "99");
            AddProperty(currentProperties, "DefaultImageUrl", string.Empty);
            AddProperty(currentProperties, "TriggerShowType", "Float");
            AddProperty(currentProperties, "Filters", "all");
            AddProperty(currentProperties, "ReadOnly", false);
            return currentProperties;
        }
        /// <summary>
        /// IconCombo is the EnumField set plus NodeIcon, so it inherits the trigger field's
        /// Editable = false.
        /// </summary>
        private static IList<ComponentPropertyInfo> IconCombo()
        {
            List<ComponentPropertyInfo> currentProperties = EnumField();
            AddProperty(currentProperties, "NodeIcon", null);
            return currentProperties;
        }

        private static IList<ComponentPropertyInfo> CheckBox()
        {
            List<ComponentPropertyInfo> currentProperties = _label();
            AddProperty(currentProperties, "BoxLabel", new MultilingualField());
            return currentProperties;
        }
        private static IList<ComponentPropertyInfo> ComboBox()
        {
            List<ComponentPropertyInfo> currentProperties = _inputField();
            AddProperty(currentProperties, "Items", null);
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> Label()
        {
            List<ComponentPropertyInfo> currentProperties = _label();
            AddProperty(currentProperties, "BackColor", string.Empty);
            AddProperty(currentProperties, "Text", new MultilingualField());
            AddProperty(currentProperties, "FormatDisplay", null);
            AddProperty(currentProperties, "TextAlign", string.Empty);
            AddProperty(currentProperties, "VerticalAlign", string.Empty);
            return currentProperties;
        }

        /// <summary>
        /// Lookup fields build on _trigerField, so Editable starts false; DialogHeight and
        /// DialogWidth default to the string "0".
        /// </summary>
        private static List<ComponentPropertyInfo> LookupField()
        {
            List<ComponentPropertyInfo> currentProperties = _trigerField();
            AddProperty(currentProperties, "I18n", true);
            AddProperty(currentProperties, "RefPage", string.Empty);
            AddProperty(currentProperties, "Features", string.Empty);
            AddProperty(currentProperties, "RefPageInput", null);
            AddProperty(currentProperties, "RefPageOutput", null);
            AddProperty(currentProperties, "KeyField", string.Empty);
            AddProperty(currentProperties, "DisplayField", string.Empty);
            AddProperty(currentProperties, "EntityType", string.Empty);
            AddProperty(currentProperties, "DialogHeight", "0");
            AddProperty(currentProperties, "DialogWidth", "0");
            return currentProperties;
        }

        /// <summary>
        /// Shared by DateField, TimePickerField and TimeField; unlike the other trigger fields this
        /// set ends with Editable = true, and the SetProperty call only works because _trigerField
        /// has already added that entry.
        /// </summary>
        private static List<ComponentPropertyInfo> DateField()
        {
            List<ComponentPropertyInfo> currentProperties = _trigerField();
            AddProperty(currentProperties, "Format", string.Empty);
            AddProperty(currentProperties, "ShowTime", false);
            SetProperty(currentProperties, "Editable", true);
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> I18nField()
        {
            List<ComponentPropertyInfo> currentProperties = _inputField();
            AddProperty(currentProperties, "LocaleKey", string.Empty);
            return currentProperties;
        }

        /// <summary>
        /// CheckboxGroup and RadioGroup use this set: the EnumField entries plus ColumnsNumber,
        /// stored as the string "0".
        /// </summary>
        private static List<ComponentPropertyInfo> GroupField()
        {
            List<ComponentPropertyInfo> currentProperties = EnumField();
            AddProperty(currentProperties, "ColumnsNumber", "0");
            return currentProperties;
        }
        private static List<ComponentPropertyInfo> DictField()
        {
            List<ComponentPropertyInfo> currentProperties = _inputField();
            AddProperty(currentProperties, "AllowSelectBranchNode", false);
            AddProperty(currentProperties, "DictID", string.Empty);
            AddProperty(currentProperties, "MultiSelectable", false);
            return currentProperties;
        }
        /// <summary>
        /// Reused by IconCombo and GroupField, so an entry added here also appears for IconCombo,
        /// CheckboxGroup and RadioGroup.
        /// </summary>
        private static List<ComponentPropertyInfo> EnumField()
        {
            List<ComponentPropertyInfo> currentProperties = _trigerField();
            AddProperty(currentProperties, "EnumType", string.Empty);
            AddProperty(currentProperties, "MultiSelect", false);
            return currentProperties;
        }

        /// <summary>
        /// Adds Editable = false on top of _inputField; LookupField, DateField and EnumField start
        /// from here.
        /// </summary>
        private static List<ComponentPropertyInfo> _trigerField()
        {
            List<ComponentPropertyInfo> currentProperties = _inputField();
            AddProperty(currentProperties, "Editable", false);
            return currentProperties;
        }

        /// <summary>
        /// ColorField rests on _label and adds Editable directly, so it has no AllowBlank, EditMode
        /// or base flags.
        /// </summary>
        private static List<ComponentPropertyInfo> ColorField()
        {
            List<ComponentPropertyInfo> currentProperties = _label();
            AddProperty(currentProperties, "Editable", false);
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> CurrencyField()
        {
            List<ComponentPropertyInfo> currentProperties = TextField();
            AddProperty(currentProperties, "CurrencySymbol", string.Empty);
            AddProperty(currentProperties, "UseThousandSeparator", true);
            AddProperty(currentProperties, "AlwaysDisplayDecimals", false);
            return currentProperties;
        }

        /// <summary>
        /// MaxValue and MinValue are stored as doubles, Double.MaxValue and
        /// Double.NegativeInfinity, while DecimalPrecision is the string "2".
        /// </summary>
        private static List<ComponentPropertyInfo> NumberField()
        {
            List<ComponentPropertyInfo> currentProperties = TextField();
            AddProperty(currentProperties, "MaxValue", Double.MaxValue);
            AddProperty(currentProperties, "MinValue", Double.NegativeInfinity);
            AddProperty(currentProperties, "AllowDecimals", true);
            AddProperty(currentProperties, "AllowNegative", true);
            AddProperty(currentProperties, "DecimalPrecision", "2");
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> HtmlEditor()
        {
            List<ComponentPropertyInfo> currentProperties = TextArea();
            AddProperty(currentProperties, "EnableSourceEdit", false);
            return currentProperties;
        }

        /// <summary>
        /// TextArea adds Height to the TextField set; HtmlEditor builds on TextArea, so it carries
        /// Height as well.
        /// </summary>
        private static List<ComponentPropertyInfo> TextArea()
        {
            List<ComponentPropertyInfo> currentProperties = TextField();
            AddProperty(currentProperties, "Height", "0");
            return currentProperties;
        }

        /// <summary>
        /// Used by TextField, CustomTriggerField, TextArea, HtmlEditor, NumberField and
        /// CurrencyField; MaxLength defaults to Int32.MaxValue as an int.
        /// </summary>
        private static List<ComponentPropertyInfo> TextField()
        {
            List<ComponentPropertyInfo> currentProperties = _inputField();
            AddProperty(currentProperties, "MaxLength", Int32.MaxValue);
            AddProperty(currentProperties, "TextMask", string.Empty);
            AddProperty(currentProperties, "RenderValueFont", null);
            AddProperty(currentProperties, "RenderValueFormat", null);
            return currentProperties;
        }

        /// <summary>
        /// Joins the base flags and the label entries into one list, then appends the input
        /// settings, giving thirteen entries in this order: Disabled, Hidden, ReadOnly, the six
        /// label entries, EmptyText, AllowBlank, Style, EditMode.
        /// </summary>
        private static List<ComponentPropertyInfo> _inputField()
        {
            List<ComponentPropertyInfo> currentProperties = _component();
            // AddRange takes the entries of a newly built _label list, so the merged list shares
            // no entry objects with any other type.
            currentProperties.AddRange(_label());
            AddProperty(currentProperties, "EmptyText", new MultilingualField());
            AddProperty(currentProperties, "AllowBlank", true);
            AddProperty(currentProperties, "Style", TextAlign.left);
            AddProperty(currentProperties, "EditMode", FieldEditMode.Normal);
            return currentProperties;
        }

        /// <summary>
        /// Label entries only, with no base flags; used directly by Label, CheckBox, WebEditor,
        /// ImageField and ColorField, and merged into _inputField.
        /// </summary>
        private static List<ComponentPropertyInfo> _label()
        {
            List<ComponentPropertyInfo> currentProperties = new List<ComponentPropertyInfo>();
            AddProperty(currentProperties, "FontInfo", null);
            AddProperty(currentProperties, "FieldLabel", new MultilingualField());
            AddProperty(currentProperties, "LabelWidth", "0");
            AddProperty(currentProperties, "LabelAlign", LabelAlign.Left);
            AddProperty(currentProperties, "HideLabel", false);
            AddProperty(currentProperties, "LabelSeparator", string.Empty);
            return currentProperties;
        }

        /// <summary>
        /// Button and LinkButton share this set; Text and Tooltip each get their own new
        /// MultilingualField, which InitProperty clones per component if it is ICloneable.
        /// </summary>
        private static List<ComponentPropertyInfo> Button()
        {
            List<ComponentPropertyInfo> currentProperties = _boxComponent();
            AddProperty(currentProperties, "EnableToggle", false);
            AddProperty(currentProperties, "Pressed", false);
            AddProperty(currentProperties, "Menu", null);
            AddProperty(currentProperties, "Action", string.Empty);
            AddProperty(currentProperties, "Tooltip", new MultilingualField());
            AddProperty(currentProperties, "Icon", string.Empty);
            AddProperty(currentProperties, "Text", new MultilingualField());
            AddProperty(currentProperties, "Cls", string.Empty);

            return currentProperties;
        }

        /// <summary>
        /// ToolbarSpacer has a single entry, Width, and none of the base flags.
        /// </summary>
        private static List<ComponentPropertyInfo> ToolbarSpacer()
        {
            List<ComponentPropertyInfo> currentProperties = new List<ComponentPropertyInfo>();
            AddProperty(currentProperties, "Width", "0");
            return currentProperties;
        }

        /// <summary>
        /// Base flags plus the auto-size switches and sizes, with Height and Width stored as the
        /// string "0".
        /// </summary>
        private static List<ComponentPropertyInfo> _boxComponent()
        {
            List<ComponentPropertyInfo> currentProperties = _component();
            AddProperty(currentProperties, "AutoHeight", false);
            AddProperty(currentProperties, "Height", "0");
            AddProperty(currentProperties, "AutoWidth", false);
            AddProperty(currentProperties, "Width", "0");
            return currentProperties;
        }

        /// <summary>
        /// Root set of three flags, all false; every builder starts from it except BuildPage,
        /// ToolbarSpacer and the ones built on _label alone.
        /// </summary>
        private static List<ComponentPropertyInfo> _component()
        {
            List<ComponentPropertyInfo> currentProperties = new List<ComponentPropertyInfo>();
            AddProperty(currentProperties, "Disabled", false);
            AddProperty(currentProperties, "Hidden", false);
            AddProperty(currentProperties, "ReadOnly", false);
            return currentProperties;
        }
    }
}
