/*
 * Identifies each kind of UI component with explicit numeric codes in ranges: form controls and
 * buttons from 10 to 200, toolbar items 210 to 240, composite views 300 to 400, then layout part
 * 500, grid column 510 and page 600. IBaseComponent.Type holds one of these values.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum ComponentType
    {
        #region run-time
        // common controls
        TextField = 10,
        LookupField = 20,
        NumberField = 30,
        DateField = 40,
        TextArea = 50,
        EnumField = 60,
        I18nField = 70,
        LinkButton = 71,
        CurrencyField=72,
        /// <summary>
        /// Values 81 to 89 fill the gap after Button, with 85 to 87 unassigned; because every value
        /// is explicit, renumbering changes what an existing number maps to.
        /// </summary>
        Button = 80,
        CustomTriggerField = 81,
        TimePickerField = 82,

        ImageField = 83,
        IconCombo = 84,
        TimeField = 88,
        WebEditor = 89,

        CheckBox = 90,
        HtmlEditor = 110,
        FormSeparator = 120,
        ComboBox = 130,
        DictField = 140,
        ColorField=150,
        DisplayField = 160,
        Label = 170,

        CheckboxGroup = 180,
        RadioGroup = 190,

        SplitButton = 200,
        // toolbar controls
        ToolbarTextItem = 210,
        ToolbarSeparator = 220,
        ToolbarFill = 230,
        ToolbarSpacer = 240,

        // composite component

        ToolbarView = 300,
        EntityView = 310,
        GridView = 320,
        QueryView = 330,
        TabView = 340,
        TreeView=350,
        TreeGridView=360,
        ChartView=370,
        CustomView=380,
        WindowView=390,
        ContainerView=400,

        // layout part
        LayoutPart = 500,
        
        // grid column
        GridColumn = 510,

        Page = 600,
        #endregion
    }
}
