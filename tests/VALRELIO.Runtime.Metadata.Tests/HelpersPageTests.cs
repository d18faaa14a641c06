/*
 * Reads Test.Helpers.CustomerPage from the shared TestEngine and checks how the page helpers
 * resolve component properties, data rules and data bindings against it. Multilingual values are
 * read explicitly in zh-CN, so these tests do not depend on the static display culture. The one
 * test that edits a data item works on a deep clone, so the shared page stays as loaded. The
 * display-culture test sits in its own non-parallel collection because it changes the static
 * MultilingualField.CurrentCulture, which would otherwise shift what concurrently running tests
 * see. It restores the old culture and reloads the rules in finally.
 */
using System;
using System.Globalization;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.Rules;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// The page helpers over the test page Test.Helpers.CustomerPage: component properties, data rules, data bindings.
    /// </summary>
    public class HelpersPageTests
    {
        /// <summary>
        /// A fixed culture is passed to GetValue, so reads do not follow
        /// MultilingualField.CurrentCulture.
        /// </summary>
        private static readonly CultureInfo Chinese = CultureInfo.GetCultureInfo("zh-CN");

        private static PageInfo Page
        {
            get { return TestEngine.Engine.GetObject<PageInfo>("Test.Helpers.CustomerPage"); }
        }

        private static IBaseComponent CodeField
        {
            // Walks view CustomerForm, category Main, field CodeField. The cast throws if
            // CustomerForm is not an EntityViewInfo.
            get { return ((EntityViewInfo)Page.Views["CustomerForm"]).Categories["Main"].Fields["CodeField"]; }
        }

        [Fact]
        public void ComponentsListTheirTypesPropertiesWithSavedValuesOverDefaults()
        {
            IComponentPropertyInfo maxLength = CodeField.GetProperty("MaxLength");
            // The saved value 20 is reported in Value, while DefaultValue still shows the
            // registered Int32.MaxValue, so one property info carries both.
            Assert.Equal(20, maxLength.Value);
            Assert.Equal(Int32.MaxValue, maxLength.DefaultValue);
            Assert.Equal(true, CodeField.GetProperty("AllowBlank").Value);
            Assert.Equal("编码", ((MultilingualField)CodeField.GetProperty("FieldLabel").Value).GetValue(Chinese));
            // The component lists every property the registry gives its type, in registry order,
            // whether or not a value was saved.
            Assert.Equal(CompPropertyRegistry.GetProperties(ComponentType.TextField).Select(p => p.Name),
                CodeField.Properties.Select(p => p.Name));

            GridViewInfo grid = (GridViewInfo)Page.Views["ContactGrid"];
            Assert.Equal(true, grid.GetProperty("Hidden").Value);
            Assert.Equal(true, grid.GetProperty("Border").Value);
            IGridColumnInfo owner = grid.Columns["OwnerColumn"];
            Assert.Equal("是", ((MultilingualField)owner.GetProperty("TrueText").Value).GetValue(Chinese));
            Assert.Equal(string.Empty, ((MultilingualField)owner.GetProperty("FalseText").Value).GetValue(Chinese));
            // PhoneColumn is expected to list exactly these three names, in this order.
            Assert.Equal(new[] { "Locked", "ReadOnly", "Hyperlink" }, grid.Columns["PhoneColumn"].Properties.Select(p => p.Name));

            Assert.Equal("640", Page.GetProperty("Width").Value);
            // An unknown property name yields null rather than an exception.
            Assert.Null(Page.GetProperty("NoSuchProperty"));
        }

        [Fact]
        public void EachComponentGetsItsOwnCopyOfACloneableDefault()
        {
            // Two fresh TextField components with nothing saved, so FieldLabel on each falls back
            // to the registered default.
            FormFieldInfo first = new FormFieldInfo { Type = ComponentType.TextField };
            FormFieldInfo second = new FormFieldInfo { Type = ComponentType.TextField };

            ((MultilingualField)first.GetProperty("FieldLabel").Value).SetValue(Chinese, "名称");

            // The label set on the first component is absent from the second and from the
            // registry's default. Each component therefore receives its own copy of a cloneable
            // default, not the shared instance.
            Assert.Equal(string.Empty, ((MultilingualField)second.GetProperty("FieldLabel").Value).GetValue(Chinese));
            ComponentPropertyInfo registered = CompPropertyRegistry.GetProperties(ComponentType.TextField).Single(p => p.Name == "FieldLabel");
            Assert.Equal(string.Empty, ((MultilingualField)registered.DefaultValue).GetValue(Chinese));
        }

        [Fact]
        public void PageRulesAreItsEntityRulesTranslatedThenItsOwnRules()
        {
            IDataRuleInfo[] rules = Page.Rules.ToArray();

            // The rules translated from the entity come before the page's own rules. The
            // translated age rule appears as AgeRange1, while the page's own rule keeps the name
            // AgeRange.
            Assert.Equal(new[] { "AgeRange1", "CodeLength", "AgeRange" }, rules.Select(r => r.Name));
            NumberRangeRuleInfo age = (NumberRangeRuleInfo)rules[0];
            // A translated rule points at the data source Customer and its property Age, and IsRef
            // is true. For the page's own rule, rules[2], IsRef is false.
            Assert.Equal("Customer", age.DataSource);
            Assert.True(age.IsRef);
            Assert.Equal("Age", age.PropertyName);
            Assert.Equal("数值:大于等于18,小于120", age.ToString());
            StringLengthRuleInfo code = (StringLengthRuleInfo)rules[1];
            Assert.Equal("编码长度为2到20", code.Prompt.GetValue(Chinese));
            Assert.Equal("字符:长度大于等于2,小于等于20", code.ToString());
            Assert.False(rules[2].IsRef);
        }

        /// <summary>
        /// Include and Exclude choose inclusive or strict comparisons, and Ignore drops that side.
        /// Negation describes the complement, so 1 Include with 9 Exclude becomes below 1 or at
        /// least 9. With both sides ignored, a fixed text is returned.
        /// </summary>
        [Theory]
        [InlineData(BoundType.Include, BoundType.Exclude, false, "大于等于1,小于9")]
        [InlineData(BoundType.Include, BoundType.Exclude, true, "小于1,大于等于9")]
        [InlineData(BoundType.Ignore, BoundType.Include, false, "小于等于9")]
        [InlineData(BoundType.Exclude, BoundType.Ignore, false, "大于1")]
        [InlineData(BoundType.Ignore, BoundType.Ignore, false, "无意义的规则")]
        public void RangeDescriptionFollowsBoundsAndNegation(BoundType lower, BoundType upper, bool negated, string expected)
        {
            Assert.Equal(expected, RuleInfoHelper.GetRangeDiscrip("1", lower, "9", upper, negated));
        }

        [Fact]
        public void ViewComponentsResolveTheirDataItemAndField()
        {
            IDataItem item;
            IDataFieldInfo field;

            // The grid column resolves to the Contacts item. Its field is the Code field reached
            // through the Owner field's own data item, as the object path shows.
            DataItemHelper.GetDataItem(((GridViewInfo)Page.Views["ContactGrid"]).Columns["OwnerColumn"], out item, out field);
            Assert.Equal("Contacts", item.Name);
            Assert.Equal("/dataContext[\"Customer\"]/items[\"Contacts\"]/fields[\"Owner\"]/dataItem/fields[\"Code\"]", field.ObjectPath);

            DataItemHelper.GetDataItem(CodeField, out item, out field);
            // A form field and, below, a query condition both resolve to the very same Code field
            // object of the Customer data context.
            Assert.Same(Page.DataContext["Customer"].Fields["Code"], field);

            QueryViewInfo search = (QueryViewInfo)Page.Views["Search"];
            DataItemHelper.GetDataItem(search.Categories["Conditions"].Fields["CodeCondition"], out item, out field);
            Assert.Same(Page.DataContext["Customer"].Fields["Code"], field);

            // Nested items are keyed by their dotted path from the root item.
            Assert.Equal(new[] { "Customer", "Customer.Contacts" }, DataItemHelper.GetPageDataItems(Page).Keys);
            // Owner, a field that has its own data item, is flattened into Owner.Code rather than
            // listed itself.
            Assert.Equal(new[] { "Phone", "Owner.Code" },
                DataItemHelper.GetDataItemAllSubFields(Page.DataContext["Customer"].Items["Contacts"]).Select(f => f.Name));
        }

        [Fact]
        public void UpdatingADataItemTakesTheNewFieldsAndKeepsCustomOnes()
        {
            IDataItem contacts = Page.DataContext["Customer"].Items["Contacts"];
            // A deep clone is edited so that the page shared through the engine is left unchanged
            // for other tests.
            IDataItem current = contacts.DeepClone<IDataItem>();
            current.Fields.Remove(current.Fields["Owner"]);
            current.Fields.Add(new DataFieldInfo { Name = "Extra", IsCustomField = true });

            // The first argument is updated from the second: the clone takes on the fields of the
            // page's Contacts item.
            DataItemHelper.UpdateCurrentDataItem(current, contacts);

            // The removed Owner comes back in the source's order ahead of Extra, and Extra, marked
            // as a custom field, is kept.
            Assert.Equal(new[] { "Phone", "Owner", "Extra" }, current.Fields.Select(f => f.Name));
            Assert.Equal("Code", current.Fields["Owner"].DataItem.Fields.Single().Name);
            // The restored Owner is a separate object from the source's, so later edits to the
            // clone do not reach the shared page.
            Assert.NotSame(contacts.Fields["Owner"], current.Fields["Owner"]);
        }

        [Fact]
        public void AFieldGivenADataItemOwnsBothItAndItsDataType()
        {
            DataFieldInfo field = new DataFieldInfo { Name = "Owner" };
            DataItem item = new DataItem { Name = "Owner" };

            // Setting DataItem makes the field the owner of the item and also of the field's
            // DataType.
            field.DataItem = item;

            Assert.Same(field, item.Owner);
            Assert.Same(field, field.DataType.Owner);
        }

        [Fact]
        public void ChildEntitiesAreTheEntitysDescendants()
        {
            IMetadataEngine engine = TestEngine.Engine;

            // For Customer the result includes GoldCustomer, which is returned for VipCustomer as
            // well, so the helper returns descendants beyond the first level.
            IPersistentEntityInfo[] children = DataItemHelper.GetChildEntities(engine, engine.GetObject<IPersistentEntityInfo>("Test.Helpers.Customer"));
            IPersistentEntityInfo[] grandChildren = DataItemHelper.GetChildEntities(engine, engine.GetObject<IPersistentEntityInfo>("Test.Helpers.VipCustomer"));

            // The names are sorted before comparing, so the check does not depend on the order the
            // helper returns.
            Assert.Equal(new[] { "Test.Helpers.GoldCustomer", "Test.Helpers.VipCustomer" }, children.Select(c => c.FullName).OrderBy(n => n));
            Assert.Equal(new[] { "Test.Helpers.GoldCustomer" }, grandChildren.Select(c => c.FullName));
        }
    }

    /// <summary>
    /// Tests that change the display culture (a static) run alone, after the others.
    /// </summary>
    [CollectionDefinition("Display culture", DisableParallelization = true)]
    public class DisplayCultureCollection
    {
    }

    /// <summary>
    /// Runs inside the non-parallel collection defined above because it swaps the static display
    /// culture.
    /// </summary>
    [Collection("Display culture")]
    public class HelpersDisplayCultureTests
    {
        [Fact]
        public void RulePromptsShowInTheDisplayCultureTheCallerChose()
        {
            PageInfo page = TestEngine.Engine.GetObject<PageInfo>("Test.Helpers.CustomerPage");
            // The previous culture is kept so that finally can restore it for the tests that run
            // after this one.
            CultureInfo previous = MultilingualField.CurrentCulture;
            MultilingualField.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            try
            {
                // The rules are reloaded after the switch, and again in finally after the restore,
                // so the shared page's prompts match the culture in force each time.
                page.ReLoadEnityRules();
                ConstraintRuleInfo code = (ConstraintRuleInfo)page.Rules.Single(r => r.Name == "CodeLength");

                // Prompt.ToString() reads the static display culture, unlike the GetValue(Chinese)
                // calls in the other tests.
                Assert.Equal("Code has 2 to 20 characters", code.Prompt.ToString());
            }
            finally
            {
                MultilingualField.CurrentCulture = previous;
                page.ReLoadEnityRules();
            }
        }
    }
}
