/*
 * Checks how the business form Test.Helpers.OrderForm, read from the shared test engine, wraps its
 * referenced pages and their views, its activities, its events and its master entity. It also
 * checks how business properties write their types back to the persistent properties they target.
 * That target is the same Order instance the engine returns, so the property test changes the
 * engine's stored metadata, while the publish-settings test works on a DeepClone. The last test
 * checks that several metadata classes raise PropertyChanged with the changed member's name once
 * notification is enabled.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BI;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.BizForm;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Metadata.Model.UI.TreeView;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// The business form Test.Helpers.OrderForm (master entity Test.Helpers.Order, page Test.Helpers.CustomerPage).
    /// </summary>
    public class HelpersBizFormTests
    {
        /// <summary>
        /// A property rather than a field, so every access asks the engine again.
        /// </summary>
        private static BizFormInfo Form
        {
            get { return TestEngine.Engine.GetObject<BizFormInfo>("Test.Helpers.OrderForm"); }
        }

        [Fact]
        public void FormPagesWrapTheReferencedPageAndItsViews()
        {
            Assert.Equal(new[] { "Test.Helpers.CustomerPage", "Test.Helpers.OrderPage" }, Form.Pages.Select(p => p.FullName));
            // The first form page wraps CustomerPage; its Url is built from the namespace path,
            // the page name and .aspx.
            BizPageInfo page = (BizPageInfo)Form.Pages[0];

            Assert.Equal("Test.Helpers.CustomerPage", page.FullName);
            Assert.Equal("Test/Helpers/CustomerPage/CustomerPage.aspx", page.Url);
            Assert.Equal("Test.Helpers.Customer", page.DataSourceName);
            // The first view is the entity form and the second a grid; the grid keeps its Visible
            // = false setting.
            Assert.Equal(new[] { "CustomerForm", "ContactGrid" }, page.Views.Select(v => v.Name));
            BizEntityViewInfo form = Assert.IsType<BizEntityViewInfo>(page.Views[0]);
            Assert.Equal(600, form.Width);
            BizGridViewInfo grid = Assert.IsType<BizGridViewInfo>(page.Views[1]);
            Assert.False(grid.Visible);
        }

        [Fact]
        public void EachKindOfViewGetsItsBusinessView()
        {
            BizPageInfo page = (BizPageInfo)Form.Pages[1];

            // Each view kind maps to its own wrapper type, in page order; the window wrapper is
            // BizWindowView, without the Info suffix.
            Assert.Equal(new[] { typeof(BizToolbarViewInfo), typeof(BizGridViewInfo), typeof(BizTabViewInfo), typeof(BizWindowView) },
                page.Views.Select(v => v.GetType()));
            IBizToolbarCategoryInfo commands = Assert.Single(((BizToolbarViewInfo)page.Views[0]).Categories);
            Assert.Equal(BizToolbarCategoryType.PagingToolbar, commands.CategoryType);
            Assert.Equal(BizToolbarAlignType.Right, commands.AlignType);
            Assert.Equal("Save", Assert.Single(commands.Items).Name);
            BizTabViewInfo tabs = (BizTabViewInfo)page.Views[2];
            Assert.Equal(2, tabs.ActiveTabIndex);
            IBizPageViewInfo tabView = ((BizTabInfo)Assert.Single(tabs.Tabs)).BizRefView;
            // The tab and the window both reference the very same Lines view of the target page,
            // not copies of it.
            Assert.Same(page.TargetPage.Views["Lines"], tabView.TargetView);
            // The tab text is multilingual and is read here for zh-CN.
            Assert.Equal("明细", tabView.Text.GetValue(CultureInfo.GetCultureInfo("zh-CN")));
            Assert.Same(page.TargetPage.Views["Lines"], ((BizWindowView)page.Views[3]).BizRefView.TargetView);
        }

        [Fact]
        public void ActivityUrlCarriesOnlyTheParametersThatDifferFromThePage()
        {
            BizActivityInfo edit = (BizActivityInfo)Form.Activities["Edit"];

            // Only Mode=Edit is appended to the page URL, and this activity is also the form's
            // default.
            Assert.Equal("Test/Helpers/CustomerPage/CustomerPage.aspx?Mode=Edit", edit.Url);
            Assert.Same(edit, Form.DefaultActivity);
        }

        [Fact]
        public void FormEventsAreTheMasterEntityEventsExposedAsBusinessEvents()
        {
            // The form has exactly one event, the entity's Approved event, wrapped together with
            // the owning entity's name.
            BizEventInfo approved = (BizEventInfo)Assert.Single(Form.Events);

            Assert.Equal("Test.Helpers.Order", approved.MetadataObjectName);
            Assert.Same(TestEngine.Engine.GetObject<IPersistentEntityInfo>("Test.Helpers.Order").Events["Approved"], approved.TargetEvent);
        }

        [Fact]
        public void MasterEntityListsItsPropertiesAndReferencedEntities()
        {
            IBizEntityInfo master = Form.MasterEntity;

            // The master entity lists its properties in entity order, maps Amount to
            // BizDataType.Amount, and has one reference and no detail entities.
            Assert.Equal(new[] { "ID", "Amount", "Note" }, master.Properties.Select(p => p.Name));
            Assert.Equal(BizDataType.Amount, master.Properties.Single(p => p.Name == "Amount").DataType);
            IRefEntityInfo customer = Assert.Single(master.RefEntities);
            Assert.Equal("Customer", customer.Name);
            Assert.Equal("Test.Helpers.Customer", customer.TargetEntity.FullName);
            Assert.Empty(master.DetailEntities);
        }

        [Fact]
        public void ReferencedEntityFindsItsBusinessDimensionOnFirstAsking()
        {
            // A fresh BizEntityInfo is used instead of Form.MasterEntity, so the dimension lookup
            // runs for the first time when BizDim is read.
            BizEntityInfo order = new BizEntityInfo(Form, "Test.Helpers.Order");

            RefEntityInfo customer = (RefEntityInfo)order.RefEntities.Single();

            Assert.Equal("Test.Helpers.CustomerDim", customer.BizDim.FullName);
        }

        [Fact]
        public void FormPropertyChangesAreWrittenToItsEntityProperty()
        {
            BizPropertyInfo note = (BizPropertyInfo)Form.MasterEntity.Properties.Single(p => p.Name == "Note");
            IPersistentPropertyInfo target = (IPersistentPropertyInfo)TestEngine.Engine.GetObject<IPersistentEntityInfo>("Test.Helpers.Order")["Note"];
            Assert.Same(target, note.TargetProperty);
            Assert.Equal(200, note.Length);

            // Setting DataType and then calling ResetDataType writes the business type to the
            // target. Remark becomes a Unicode StringClob of the same length, 200, with the type
            // and its source recorded in ExtData.
            note.DataType = BizDataType.Remark;
            note.ResetDataType();

            Assert.Equal(BasicDataType.StringClob, target.DataType.BasicType);
            Assert.True(target.IsUnicode);
            Assert.Equal(200, target.Length);
            Assert.Equal("BizRemark", target.ExtData.GetValue("S_BizPropertyType"));
            Assert.Equal("ManualInputProperty", target.ExtData.GetValue("S_BizPropertySrc"));
            Assert.Equal(BizDataType.Remark, note.DataType);

            // The enum name must be set before the reset. The target then becomes a VALRELIOEnum
            // naming that type, and GetBizPropertyType reads the kind back from the target alone.
            note.PropertyType = BizPropertyType.EnumProperty;
            note.EnumName = "Test.Helpers.Grade";
            note.ResetDataType();

            Assert.Equal(BasicDataType.VALRELIOEnum, target.DataType.BasicType);
            Assert.Equal("Test.Helpers.Grade", target.DataType.FullTypeName);
            Assert.Equal(BizPropertyType.EnumProperty, BizFormUtils.GetBizPropertyType(target));

            // A new BizPropertyInfo over the same target, switched to manual input, resets the
            // target to a plain String and keeps the length of 200.
            BizPropertyInfo unread = new BizPropertyInfo((BizEntityInfo)Form.MasterEntity, target);
            unread.PropertyType = BizPropertyType.ManualInputProperty;
            unread.ResetDataType();

            Assert.Equal(BasicDataType.String, target.DataType.BasicType);
            Assert.Equal(200, target.Length);
        }

        [Fact]
        public void SimpleComponentIsACopyWithTheComponentsItems()
        {
            BizComponentInfo component = TestEngine.Engine.GetObject<BizComponentInfo>("Test.Helpers.OrderComponent");

            // The simple component is a distinct object carrying the one activity, reference and
            // event; the original still has its single activity afterwards.
            IBizComponentInfo simple = component.CreateSimpleBizComponent();

            Assert.NotSame(component, simple);
            Assert.Equal("Approve", Assert.Single(simple.Activities).Name);
            Assert.Equal("Test.Helpers.Order", Assert.Single(simple.RefMetadataObjects).MetadataObjectName);
            Assert.Equal("Approved", Assert.Single(simple.Events).EventName);
            Assert.Single(component.Activities);
        }

        [Fact]
        public void FormMadeFromATemplateNamesTheTemplate()
        {
            BizFormInfo template = TestEngine.Engine.GetObject<BizFormInfo>("Test.Helpers.OrderTemplate");

            // A form created from a template keeps a reference to that exact template.
            BizFormInfo form = (BizFormInfo)template.CreateSimpleBizComponent();

            Assert.Same(template, form.Template);
        }

        [Fact]
        public void PublishSettingsAreKeptInTheFormsExtendedData()
        {
            // A deep copy, so the written settings do not land on the engine's form.
            BizFormInfo form = Form.DeepClone<BizFormInfo>();
            BizFormPublishConifg settings = new BizFormPublishConifg(form);
            // GetConifg gives a per-page dictionary; WriteToBizForm stores it in the form, and a
            // fresh config object reads it back.
            settings.GetConifg("Test.Helpers.CustomerPage")[BizFormPublishConifg.IsPublish] = "true";

            settings.WriteToBizForm();

            IDictionary<string, string> read = new BizFormPublishConifg(form).GetConifg("Test.Helpers.CustomerPage");
            Assert.Equal("true", read[BizFormPublishConifg.IsPublish]);
            // A page without stored settings yields an empty dictionary rather than throwing.
            Assert.Empty(new BizFormPublishConifg(form).GetConifg("Test.Helpers.OtherPage"));
        }

        [Fact]
        public void ChangeEventsNameThePropertyThatChanged()
        {
            List<string> names = new List<string>();

            // Notification is enabled in each initializer before subscribing; each assignment
            // should then add exactly one name, in order.
            LevelInfo level = new LevelInfo { DefaultNotifyEnabled = true };
            level.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            level.DwValue = "CODE";

            SqlParamInfo parameter = new SqlParamInfo { DefaultNotifyEnabled = true };
            parameter.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            parameter.ParamDataType = new DataType(BasicDataType.Integer);

            TreeViewInfo tree = new TreeViewInfo { DefaultNotifyEnabled = true };
            tree.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            tree.RootNodeText = new MultilingualField();

            // The link property comes from a cloned Order, so the RefEntityInfo is not built on
            // the engine's stored entity.
            IPersistentEntityInfo order = (IPersistentEntityInfo)TestEngine.Engine.GetObject("Test.Helpers.Order").DeepClone();
            RefEntityInfo customer = new RefEntityInfo(new BizEntityInfo(Form, "Test.Helpers.Order"), (ILinkPropertyInfo)order["Customer"]) { DefaultNotifyEnabled = true };
            customer.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            customer.BizDimName = "Test.Helpers.OtherDim";

            Assert.Equal(new[] { "DwValue", "ParamDataType", "RootNodeText", "BizDimName" }, names);
        }
    }
}
