/*
 * Checks how MetadataType presents a persistent entity from the shared TestEngine to the
 * validation framework: its full name, which properties it lists, property lookup, and which
 * objects count as its instances. Instance checks are fed IMetadataAware objects, so the nested
 * DataObject only carries an engine object named at construction.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Reflection;
using VALRELIO.Runtime.Validation.Reflection;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Entity metadata seen as a type by the validation framework.
    /// </summary>
    public class HelpersMetadataTypeTests
    {
        /// <summary>
        /// A minimal IMetadataAware: it holds only the engine object it was named after, so
        /// IsInstanceOf can be tried against each entity without real data.
        /// </summary>
        private sealed class DataObject : IMetadataAware
        {
            private readonly IMetadataObject metadata;

            public DataObject(string entityName)
            {
                this.metadata = TestEngine.Engine.GetObject(entityName);
            }

            public IMetadataObject GetMetadata()
            {
                return this.metadata;
            }
        }

        /// <summary>
        /// A new wrapper is built on every read, so the two tests share no MetadataType state.
        /// </summary>
        private static AbstractType VipCustomer
        {
            get { return new MetadataType(TestEngine.Engine.GetObject<IPersistentEntityInfo>("Test.Helpers.VipCustomer")); }
        }

        [Fact]
        public void EntityPropertiesAreTheTypesPropertiesValidWhenUpdateable()
        {
            AbstractType type = VipCustomer;

            Assert.Equal("Test.Helpers.VipCustomer", type.FullName);
            // Only Discount and Label are listed, with Discount valid and Label not, but
            // GetProperty below still finds Code, which is not in this list.
            Assert.Equal(new[] { "Discount:True", "Label:False" }, type.GetProperties().Select(p => p.Name + ":" + p.IsValid));
            IProperty code = type.GetProperty("Code");
            Assert.True(code.IsValid);
            // The Code property it finds is the Customer entity's own property object, so lookup
            // reaches a property that the listing leaves out.
            Assert.Same(TestEngine.Engine.GetObject<IPersistentEntityInfo>("Test.Helpers.Customer")["Code"], code.Native);
        }

        [Fact]
        public void InstancesAreDataObjectsOfTheEntityOrItsDescendants()
        {
            AbstractType type = VipCustomer;

            Assert.True(type.IsInstanceOf(new DataObject("Test.Helpers.VipCustomer")));
            Assert.True(type.IsInstanceOf(new DataObject("Test.Helpers.GoldCustomer")));
            // VipCustomer accepts itself and GoldCustomer but not Customer, so the check accepts
            // the entity and entities below it, never those above it. A plain object fails because
            // it is not IMetadataAware.
            Assert.False(type.IsInstanceOf(new DataObject("Test.Helpers.Customer")));
            Assert.False(type.IsInstanceOf(new object()));
        }
    }
}
