/*
 * Checks how a dimension's levels and hierarchy, and a theme group's measures and dimension
 * references, resolve the entities, properties, enums and dimensions they point at. All lookups go
 * through the shared TestEngine.
 */
using VALRELIO.Runtime.Metadata.Model.BI;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// The BI lookups over the dimension Test.Helpers.Region and the theme Test.Helpers.Sales.
    /// </summary>
    public class HelpersBITests
    {
        /// <summary>
        /// Fetched again on each read; the Assert.Same checks below depend on the engine returning
        /// one instance per name.
        /// </summary>
        private static IDimInfo Region
        {
            get { return TestEngine.Engine.GetObject<IDimInfo>("Test.Helpers.Region"); }
        }

        [Fact]
        public void LevelsFindTheMetadataTheyAreBuiltOn()
        {
            // An entity level names its entity, the property that gives the level's value, and its
            // key property.
            IEntityLevelInfo customer = (IEntityLevelInfo)Region.LevelInfos["Customer"];
            Assert.Equal("Test.Helpers.Customer", customer.Entity.FullName);
            Assert.Equal("Code", customer.ValueProperty.Name);
            Assert.Equal("ID", customer.KeyProperty.Name);

            IEnumLevelInfo grade = (IEnumLevelInfo)Region.LevelInfos["Grade"];
            Assert.Equal("Test.Helpers.Grade", grade.EnumInfo.FullName);
        }

        [Fact]
        public void LevelIsVisibleOnlyWhenAnEnabledHierarchyUsesIt()
        {
            // Customer is used by an enabled hierarchy and Unused by none, so only Customer is
            // visible.
            Assert.True(((LevelInfo)Region.LevelInfos["Customer"]).Visible);
            Assert.False(((LevelInfo)Region.LevelInfos["Unused"]).Visible);
        }

        [Fact]
        public void LevelReferenceFindsItsParentLevelInTheHierarchy()
        {
            IHieInfo hierarchy = Region.HieInfos["Default"];

            ILevelRefInfo customer = hierarchy.LevelRefs["CustomerRef"];
            Assert.Same(Region.LevelInfos["Customer"], customer.LevelInfo);
            // In the Default hierarchy Grade sits above Customer, and GRADE_ID is the key given
            // for that parent level.
            Assert.Same(Region.LevelInfos["Grade"], customer.ParentLevelInfo);
            Assert.Equal("GRADE_ID", customer.ParentLevelKey);
            // GradeRef is the top of the hierarchy, so it has no parent level.
            Assert.Null(hierarchy.LevelRefs["GradeRef"].ParentLevelInfo);
        }

        [Fact]
        public void MeasuresAndDimensionReferencesFindTheirGroupsEntityMetadata()
        {
            IGroupInfo orders = TestEngine.Engine.GetObject<IThemeInfo>("Test.Helpers.Sales").Groups["Orders"];
            Assert.Equal("Test.Helpers.Order", orders.Entity.FullName);

            IMeasureInfo amount = orders.Measures["Amount"];
            Assert.Equal("Amount", amount.Property.Name);
            // The measure's data type follows its Amount property.
            Assert.Equal(Model.BasicDataType.Double, amount.DataType);

            // The dimension reference maps onto the group entity's Customer property and that
            // property's column F_CUSTOMER.
            IDimRefInfo region = orders.Dims["Region"];
            Assert.Same(Region, region.DimInfo);
            Assert.Equal("Customer", region.MappingProperty.Name);
            Assert.Equal("F_CUSTOMER", region.MappingPropertyColumnName);
        }
    }
}
