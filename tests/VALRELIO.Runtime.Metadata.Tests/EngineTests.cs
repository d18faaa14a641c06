/*
 * Checks the shared metadata engine that TestEngine starts over the test assembly's documents and
 * the platform metadata. It covers name lookups (typed and untyped), visits by object type with
 * cancelling, loading from many threads, and the foreign-key and exception-message caches the
 * engine fills. Five of the seven tests read TestEngine.Engine. The parallel-loading test and the
 * editable-container test each build their own RuntimeMetadataEngine. MemoryStorage keeps
 * serialized documents in a dictionary, so the editable container can add, save, refresh and
 * remove objects without files.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.MetadataCach;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.ModelTree.InternalTool;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// The start, the engine's lookups and visits, and the start-up jobs over the test documents (metadata/Engine).
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// Every read goes through TestEngine.Engine, so the tests that use it share one engine and
        /// whatever it has loaded.
        /// </summary>
        private static IMetadataEngine Engine
        {
            get { return TestEngine.Engine; }
        }

        /// <summary>
        /// Collects the full names of the root objects of the given type. It keeps only names under
        /// Test.Engine., so platform metadata stays out of the comparison, and sorts them so the
        /// expected arrays do not depend on visit order.
        /// </summary>
        private static string[] Visit(IMetadataEngine engine, RootObjectType objectType)
        {
            var names = new List<string>();
            // The callback never sets cancel, so the visit runs over all objects of the type.
            engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) => names.Add(rootObject.FullName), objectType);
            return names.Where(name => name.StartsWith("Test.Engine.", StringComparison.Ordinal)).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void StartLoadsTheTestAssemblysDocumentsOverThePlatformMetadata()
        {
            // Typed lookup; asking for the wrong type makes GetObject throw, as the next test
            // shows.
            var order = Engine.GetObject<IPersistentEntityInfo>("Test.Engine.Order");

            Assert.Same(Engine, order.Engine);
            // A differently cased name must give back the very same instance, so lookups ignore
            // case and the engine keeps one object per name.
            Assert.Same(order, Engine.GetObject("test.engine.ORDER"));
            Assert.Equal("T_ORDER", order.Table.DbTableName);
            // The parent chain reaches into platform metadata, so test documents resolve against
            // objects that did not come from the test assembly.
            Assert.Equal("VALRELIO.Runtime.Metadata.BaseEntity", order.ParentEntity.FullName);
            Assert.Equal("VALRELIO.Runtime.Metadata.VALRELIOEntity", order.ParentEntity.ParentEntity.FullName);
            Assert.Equal("F_CUSTOMER_ID", ((ILinkPropertyInfo)order["Customer"]).Relation.ColumnName);
            // IMetadataEngine2 also exposes the document an object was read from; its root element
            // names the kind of object.
            Assert.Equal("persistentEntity", ((IMetadataEngine2)Engine).TryGetObjectDocument("Test.Engine.Order").DocumentElement.Name);
        }

        [Fact]
        public void NamesThatDoNotExistGiveNullToTheTryCallsAndAnExceptionToGetObject()
        {
            // The Try calls give null for an unknown name, for a null name, and for a name whose
            // object is not of the asked type (Order is an entity, not a data table).
            Assert.Null(Engine.TryGetObject("Test.Engine.Missing"));
            Assert.Null(Engine.TryGetObject(null));
            Assert.Null(Engine.TryGetObject<IDataTableInfo>("Test.Engine.Order"));
            Assert.False(Engine.HasObject("Test.Engine.Missing"));
            Assert.Null(((IMetadataEngine2)Engine).TryGetObjectDocument("Test.Engine.Missing"));

            // GetObject throws instead and puts the missing name in its message.
            var missing = Assert.Throws<VALRELIOMetadataException>(() => Engine.GetObject("Test.Engine.Missing"));
            Assert.Contains("Test.Engine.Missing", missing.Message);
            Assert.Throws<VALRELIOMetadataException>(() => Engine.GetObject<IDataTableInfo>("Test.Engine.Order"));
        }

        [Fact]
        public void VisitsByTypeExpandTheQueryTypesAndStopWhenCancelled()
        {
            // Entity lists plain entities only; AllEntities also takes in the query entity
            // CustomerQuery.
            Assert.Equal(new[] { "Test.Engine.Customer", "Test.Engine.Employee", "Test.Engine.Order" }, Visit(Engine, RootObjectType.Entity));
            Assert.Equal(new[] { "Test.Engine.Customer", "Test.Engine.CustomerQuery", "Test.Engine.Employee", "Test.Engine.Order" },
                Visit(Engine, RootObjectType.AllEntities));
            Assert.Equal(new[] { "Test.Engine.EmployeeManager", "Test.Engine.OrderCustomer" }, Visit(Engine, RootObjectType.Relation));
            Assert.Equal(new[] { "Test.Engine.Packages" }, Visit(Engine, RootObjectType.Package));
            // Any covers every kind, including Texts and T_ORDER, which the narrower types above
            // leave out.
            Assert.Contains("Test.Engine.Texts", Visit(Engine, RootObjectType.Any));
            Assert.Contains("Test.Engine.T_ORDER", Visit(Engine, RootObjectType.Any));

            int visited = 0;
            // Setting cancel in the first callback must stop the visit, so exactly one object is
            // counted.
            Engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) => { visited++; cancel = true; }, RootObjectType.AllEntities);
            Assert.Equal(1, visited);
        }

        [Fact]
        public void LoadingFromManyThreadsAtOnceGivesOneObjectPerName()
        {
            // A new engine over the test assembly's storage alone, so objects already loaded by
            // the shared engine take no part.
            var engine = new RuntimeMetadataEngine(new CompositeMetadataContainer("test",
                new RuntimeMetadataContainer(new AssemblyMetadataStorage(typeof(EngineTests).Assembly.Location)), true));
            var loaded = new ConcurrentDictionary<string, ConcurrentBag<IRootMetadataObject>>();

            // Eight workers visit every object at once, and each records what it received under
            // the object's full name.
            Parallel.For(0, 8, worker => engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) =>
                loaded.GetOrAdd(rootObject.FullName, name => new ConcurrentBag<IRootMetadataObject>()).Add(rootObject), RootObjectType.Any));

            Assert.Contains("Test.Engine.Order", loaded.Keys);
            // Distinct must leave one instance per name: concurrent loads of a name have to end in
            // one shared object.
            Assert.All(loaded.Values, objects => Assert.Single(objects.Distinct()));
            // Each name is seen once per worker, eight times in all, so no worker skips an object
            // or sees it twice.
            Assert.All(loaded.Values, objects => Assert.Equal(8, objects.Count));
        }

        [Fact]
        public void ForeignKeysGiveTheirEntitiesAndLinkProperty()
        {
            // Reading Engine makes sure the shared engine has been created before the cache is
            // polled.
            Assert.NotNull(Engine);
            ExceptionWrapper order = null;
            ExceptionWrapper manager = null;
            // The test polls rather than reading once, waiting up to 20000 ms for both entries.
            // The assignments keep the entries found, and && asks for the manager key only once
            // the order key is there.
            Assert.True(SpinWait.SpinUntil(() => (order = ForeignKeyCach.GetExceptionMessage("FK_TEST_ORDER_CUSTOMER")) != null
                && (manager = ForeignKeyCach.GetExceptionMessage("FK_TEST_EMPLOYEE_MANAGER")) != null, 20000));

            Assert.Equal("Test.Engine.Order", order.SelfEntityFullName);
            Assert.Equal("Test.Engine.Customer", order.MastEntityFullName);
            Assert.Equal("Customer", order.SelfPropertyName);
            // A self-reference: Employee's Manager link points back to Employee, so the self and
            // master entities are the same.
            Assert.Equal("Test.Engine.Employee", manager.SelfEntityFullName);
            Assert.Equal("Test.Engine.Employee", manager.MastEntityFullName);
            Assert.Equal("Manager", manager.SelfPropertyName);
            // An unknown foreign-key name gives null, not an exception.
            Assert.Null(ForeignKeyCach.GetExceptionMessage("FK_MISSING"));
        }

        [Fact]
        public void ExceptionMessagesComeFromResourceMetadataByKeyAndCulture()
        {
            Assert.NotNull(Engine);
            // The UI culture picks the message language. It is saved here and restored in finally,
            // so later code on this thread keeps its culture.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("zh-CN");
                // The key selects a resource text, and the extra arguments fill its placeholders
                // in order.
                Assert.Equal("在【A】中找不到属性【B】", new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", "A", "B").Message);
                Assert.Equal("你好，张三", new VALRELIOMetadataException("900001$TEST_GREETING", "张三").Message);
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                Assert.Equal("Hello, Ann", new VALRELIOMetadataException("900001$TEST_GREETING", "Ann").Message);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            // With a null culture the zh-CN text comes back unformatted, with its placeholder
            // intact.
            Assert.Equal("你好，{0}", VALRELIOExceptionMetadatCache.GetMessage("900001$TEST_GREETING", null));
            // A key with no resource gives an empty string rather than throwing.
            Assert.Equal("", VALRELIOExceptionMetadatCache.GetMessage("900001$MISSING", CultureInfo.GetCultureInfo("en-US")));
        }

        /// <summary>
        /// The storage a designer hands in: documents kept in memory.
        /// </summary>
        private sealed class MemoryStorage : AbstractEditableMetadataStorage
        {
            /// <summary>
            /// Keyed by full name without regard to case; each value pairs the object type with the
            /// serialized document text.
            /// </summary>
            private readonly Dictionary<string, KeyValuePair<RootObjectType, string>> documents =
                new Dictionary<string, KeyValuePair<RootObjectType, string>>(StringComparer.OrdinalIgnoreCase);

            public override void Reload() { }
            public override string[] GetFullNames() { return this.documents.Keys.ToArray(); }
            public override string[] GetFullNames(RootObjectType objectType) { return this.documents.Where(d => d.Value.Key == objectType).Select(d => d.Key).ToArray(); }
            public override bool HasObject(string fullName) { return this.documents.ContainsKey(fullName); }
            /// <summary>
            /// The indexer throws KeyNotFoundException for a name that was never saved; the URL is
            /// only the name with a memory: prefix.
            /// </summary>
            public override MetadataStorageInfo GetStorageInfo(string fullName) { return new MetadataStorageInfo { MetadataFullName = fullName, MetadataType = this.documents[fullName].Key, StorageURL = "memory:" + fullName }; }
            public override MetadataStorageInfo[] StorageInfo { get { return this.documents.Keys.Select(this.GetStorageInfo).ToArray(); } }
            /// <summary>
            /// Adding is saving, so adding a name that already exists overwrites its document.
            /// </summary>
            public override void AddObject(IRootMetadataObject rootObject) { this.SaveObject(rootObject); }
            public override void RemoveObject(string fullName) { this.documents.Remove(fullName); }

            public override MetadataStorageInfo SaveObject(IRootMetadataObject rootObject)
            {
                // The text is taken now, so later edits to the object reach the storage only
                // through another SaveObject.
                this.documents[rootObject.FullName] = new KeyValuePair<RootObjectType, string>(rootObject.ObjectType, MetadataSerializer.Instance.SerializeObject(rootObject));
                return this.GetStorageInfo(rootObject.FullName);
            }

            protected override MetadataPair InnerGetObjectPair(string fullName)
            {
                var document = this.documents[fullName];
                // The stored string is turned back into UTF-8 bytes for the serializer, and the
                // stream is disposed once Deserialize returns.
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(document.Value)))
                {
                    return MetadataSerializer.Instance.Deserialize(stream, fullName, document.Key, this.Engine);
                }
            }
        }

        [Fact]
        public void EditableContainerAddsSavesRefreshesAndRemovesWithItsEvents()
        {
            // An editable container over MemoryStorage, so the whole add, save, refresh and remove
            // cycle runs in memory.
            var container = new EditableCompositeMetadataContainer("design", new EditableMetadataContainer(new MemoryStorage()), true);
            var engine = new RuntimeMetadataEngine(container);
            var events = new List<string>();
            container.MetadataAdded += rootObject => events.Add("added " + rootObject.FullName);
            container.MetadataSaved += info => events.Add("saved " + info.MetadataFullName);
            container.MetadataRefreshed += fullName => events.Add("refreshed " + fullName);
            container.MetadataLoaded += rootObject => events.Add("loaded " + rootObject.FullName);
            container.MetadataRemoved += fullName => events.Add("removed " + fullName);
            var customer = new PersistentEntityInfo { Namespace = "Test.Design", Name = "Customer", TableName = "Test.Design.T_CUSTOMER" };

            // After AddObject the engine hands out this very instance, with its Engine and its
            // parent entity set.
            container.AddObject(customer);
            Assert.Same(customer, engine.GetObject("Test.Design.Customer"));
            Assert.Same(engine, customer.Engine);
            Assert.Equal("VALRELIO.Runtime.Metadata.BaseEntity", customer.ParentEntity.FullName);

            // The table name is changed on the live object; storage sees it only after SaveObject.
            customer.TableName = "Test.Design.T_CLIENT";
            container.SaveObject(customer);
            // RefreshObject drops the cached instance, so the next GetObject reads the saved text
            // into a new object that carries T_CLIENT.
            container.RefreshObject("Test.Design.Customer");
            var reloaded = engine.GetObject<IPersistentEntityInfo>("Test.Design.Customer");
            Assert.NotSame(customer, reloaded);
            Assert.Equal("Test.Design.T_CLIENT", reloaded.TableName);

            container.RemoveObject("Test.Design.Customer");
            Assert.False(engine.HasObject("Test.Design.Customer"));
            // The expected order shows loaded firing on the read after refresh, not on AddObject.
            Assert.Equal(new[] { "added Test.Design.Customer", "saved Test.Design.Customer", "refreshed Test.Design.Customer",
                "loaded Test.Design.Customer", "removed Test.Design.Customer" }, events);
        }
    }
}
