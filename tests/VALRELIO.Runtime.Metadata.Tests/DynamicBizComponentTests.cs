/*
 * Runs DynamicBizComponentManager end to end against a GSQL database file: each instance points
 * GSqlDataAccessFactory.DatabaseFile at a new temporary file, creates the table from the SQL
 * script next to the test assembly and records the manager's static publish and unpublish events.
 * Tests copy the business component Test.Dynamic.OrderComponent into a new component, save and
 * publish it, then check the stored rows through Rows, the PublishService record, the recorded
 * events and what the engine serves. Because the events and the factory setting are static,
 * Dispose unhooks the handlers and clears the setting before deleting every database file the
 * instance made.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using VALRELIO.Integration;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Ioc;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Dynamic business components: built from a business component, saved and published into the GSQL database
    /// (a new file per test, made with the library's DDL), served by the engine, removed.
    /// </summary>
    public class DynamicBizComponentTests : IDisposable
    {
        /// <summary>
        /// Every builder copies from this component; the first test checks that the copy leaves it
        /// unchanged.
        /// </summary>
        private const string Source = "Test.Dynamic.OrderComponent";
        private static readonly CultureInfo ZhCN = CultureInfo.GetCultureInfo("zh-CN");

        private readonly IMetadataEngine engine;
        /// <summary>
        /// Holds every file made, including the table-less one of the failed-save test, so Dispose
        /// deletes all of them.
        /// </summary>
        private readonly List<string> databases = new List<string>();
        /// <summary>
        /// Full names in the order the events arrived; a test compares the whole list, so an extra
        /// publish fails it.
        /// </summary>
        private readonly List<string> published = new List<string>();
        private readonly List<string> unpublished = new List<string>();

        public DynamicBizComponentTests()
        {
            // the start registers the publish service that DynamicBizComponentManager reads
            this.engine = TestEngine.Engine;
            this.UseNewDatabase(true);
            // Static events: without the removal in Dispose, handlers of earlier instances would
            // keep collecting names.
            DynamicBizComponentManager.PublishEvent += this.OnPublish;
            DynamicBizComponentManager.UnPublishEvent += this.OnUnPublish;
        }

        public void Dispose()
        {
            DynamicBizComponentManager.PublishEvent -= this.OnPublish;
            DynamicBizComponentManager.UnPublishEvent -= this.OnUnPublish;
            // Cleared before the files are deleted so later code does not reach a deleted file
            // through the factory.
            GSqlDataAccessFactory.DatabaseFile = null;
            this.databases.ForEach(File.Delete);
        }

        private void OnPublish(IBizComponentInfo comInfo)
        {
            this.published.Add(comInfo.FullName);
        }

        private void OnUnPublish(IBizComponentInfo comInfo)
        {
            this.unpublished.Add(comInfo.FullName);
        }

        private static PublishService Publisher
        {
            // The cast is needed for GetPublished; it throws InvalidCastException if another
            // IPublishService is registered.
            get { return (PublishService)IocServiceManager.Provider.GetService<IPublishService>(); }
        }

        private void UseNewDatabase(bool withTable)
        {
            GSqlDataAccessFactory.DatabaseFile = Path.Combine(Path.GetTempPath(), "valrelio-dynamic-" + Guid.NewGuid().ToString("N") + ".db");
            this.databases.Add(GSqlDataAccessFactory.DatabaseFile);
            if (withTable)
            {
                // The DDL comes from the output folder; without it the table does not exist and
                // saving fails.
                Execute(access => access.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VALRELIO_DYNAMIC_BIZ_COMPONENT.sql"))));
            }
        }

        /// <summary>
        /// Opens a new access for each call and closes it even when the action throws.
        /// </summary>
        private static T Execute<T>(Func<GSqlDataAccess, T> action)
        {
            GSqlDataAccess access = GSqlDataAccessFactory.GetDataAccess();
            access.OpenDatabase();
            try
            {
                return action(access);
            }
            finally
            {
                access.CloseDatabase();
            }
        }

        /// <summary>
        /// The stored rows of a component: root object type and state.
        /// </summary>
        private static List<string> Rows(string fullName)
        {
            // Each row becomes "type state", e.g. "BizComponent 1" after a save and "BizComponent
            // 0" after removal, so removal keeps the row and zeroes the state.
            return Execute(access =>
            {
                var rows = new List<string>();
                using (IDataReader reader = access.SelectReader("SELECT F_ROOT_METADATA_TYPE,F_STATE FROM VALRELIO_DYNAMIC_BIZ_COMPONENT WHERE F_METADATA_NAME=:name", new DataParameter(":name", fullName)))
                {
                    while (reader.Read())
                    {
                        // GetValue, because only the text of the state is compared.
                        rows.Add(reader.GetString(0) + " " + reader.GetValue(1));
                    }
                }
                return rows;
            });
        }

        [Fact]
        public void ComponentCopiedFromABizComponentIsSavedPublishedServedByTheEngineAndRemoved()
        {
            const string name = "Test.Dynamic.OrderApproval";
            // The copy is named inside the source's namespace: Test.Dynamic + OrderApproval gives
            // the name at 629.
            DynamicBizComponentBuilder builder = DynamicBizComponentManager.CreateBuilder(Source, "OrderApproval");
            builder.SetAlias(ZhCN, "订单审批");
            builder.ExtData.SetValue("origin", "dynamic");
            AuthItemBuilder authItem = builder.AddAuthItem("OrderApprove", AuthItemLabel.Execute, "Order", "Function", "Test.Dynamic.OrderQuery");
            authItem.AddPageBinding("Test.Dynamic.OrderPage");
            authItem.AddPageActionBinding("Test.Dynamic.OrderPage", "Approve");
            authItem.AddPageStateBinding("Test.Dynamic.OrderPage", "Approving");
            authItem.AddServiceOperationBinding("Test.Dynamic.OrderService", "Approve");
            builder.AddUIActivity("Approve", "Test.Dynamic.OrderPage", "Approving", "Approval", true).SetParaValue("mode", "approve");
            // IsPublishPortalMenu ends up as the record's PortalMenu flag checked at 643.
            builder.SaveAndPublish(new PublishOptions { IsPublishPortalMenu = true });

            Assert.Equal(new[] { "BizComponent 1" }, Rows(name));
            PublishedBizComponent record = Publisher.GetPublished(name);
            Assert.True(record.PortalMenu && record.Enabled);
            Assert.Equal(new[] { name }, this.published);

            IBizComponentInfo component = this.engine.GetObject<IBizComponentInfo>(name);
            Assert.Equal("订单审批", component.Alias.GetValue(ZhCN));
            Assert.Equal("dynamic", component.ExtData.GetValue("origin"));
            // Browse and OrderRead come from the source; Approve and OrderApprove are the added
            // ones.
            Assert.Equal(new[] { "Browse", "Approve" }, component.Activities.Select(a => a.Name));
            Assert.Equal(new[] { "OrderRead", "OrderApprove" }, component.AuthItems.Select(a => a.Name));
            Assert.Equal("Approve", component.DefaultActivity.Name);
            Assert.Equal("approve", component.Activities["Approve"].Params["mode"].Value);
            // Each binding is joined from its type and the non-null members, e.g. a page binding
            // gives "Page Test.Dynamic.OrderPage".
            Assert.Equal(new[]
                {
                    "Page Test.Dynamic.OrderPage", "Query Test.Dynamic.OrderQuery", "PageAction Test.Dynamic.OrderPage Approve",
                    "PageState Test.Dynamic.OrderPage Approving", "ServiceOperation Test.Dynamic.OrderService Approve"
                },
                component.AuthItems["OrderApprove"].Bindings.Select(b => String.Join(" ",
                    new[] { b.BindingType.ToString(), b.MetadataObjectName, b.PageAction, b.PageState, b.ServiceOperation }.Where(s => s != null))));
            var visited = new List<string>();
            this.engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) => visited.Add(rootObject.FullName), RootObjectType.BizComponent);
            Assert.Contains(name, visited);
            Assert.False(this.engine.GetObject<IBizComponentInfo>(Source).Activities.ContainsKey("Approve"));

            // Disable and enable only flip Enabled on the publish record.
            DynamicBizComponentManager.SetDisable(name);
            Assert.False(Publisher.GetPublished(name).Enabled);
            DynamicBizComponentManager.SetEnable(name);
            Assert.True(Publisher.GetPublished(name).Enabled);

            // Afterwards the row is in state 0, the record is gone, one unpublish event arrived
            // and the engine no longer serves the name.
            DynamicBizComponentManager.RemoveDynamicBizComponent(name);
            Assert.Equal(new[] { "BizComponent 0" }, Rows(name));
            Assert.Null(Publisher.GetPublished(name));
            Assert.Equal(new[] { name }, this.unpublished);
            Assert.Null(this.engine.TryGetObject(name));
        }

        [Fact]
        public void StoredComponentIsEditedInPlace()
        {
            const string name = "Test.Dynamic.OrderCancel";
            DynamicBizComponentBuilder builder = DynamicBizComponentManager.CreateBuilder(Source, "OrderCancel");
            builder.AddAuthItem("OrderCancel", AuthItemLabel.Execute, "Order", "Function", null);
            builder.SaveAndPublish();

            // The one-argument overload loads the stored component for editing.
            builder = DynamicBizComponentManager.CreateBuilder(name);
            builder.RemoveAuthItem("OrderCancel");
            builder.SetAlias(ZhCN, "取消订单");
            builder.SaveAndPublish();

            // Still one row: the second save updates the stored component in place.
            Assert.Equal(new[] { "BizComponent 1" }, Rows(name));
            IBizComponentInfo component = this.engine.GetObject<IBizComponentInfo>(name);
            Assert.Equal("取消订单", component.Alias.GetValue(ZhCN));
            Assert.False(component.AuthItems.ContainsKey("OrderCancel"));
            // copying to a stored name loads the stored component instead
            Assert.Equal("取消订单", DynamicBizComponentManager.CreateBuilder(Source, "OrderCancel").BizComponentInfo.Alias.GetValue(ZhCN));
            // A fresh storage reads the database on Reload; the Where leaves exactly one entry
            // only if the name is stored once.
            var storage = new DynamicMetadataStorage();
            storage.Reload();
            Assert.Equal(new[] { name }, storage.GetFullNames(RootObjectType.BizComponent).Where(n => n == name));

            DynamicBizComponentManager.RemoveDynamicBizComponent(name);
            // The same storage no longer lists the name after removal, without another Reload.
            Assert.DoesNotContain(name, storage.GetFullNames(RootObjectType.BizComponent));
        }

        [Fact]
        public void StoredComponentIsFoundThroughTheEngineAfterANewStartAndRemovedThere()
        {
            const string name = "Test.Dynamic.OrderReturn";
            DynamicBizComponentManager.CreateBuilder(Source, "OrderReturn").SaveAndPublish();
            // a stored record that cannot be read does not keep the others from loading
            Execute(access => access.ExecuteNonQuery("INSERT INTO VALRELIO_DYNAMIC_BIZ_COMPONENT VALUES ('Test.Dynamic.Broken', '<bizComponent', 'BizComponent', NULL, CURRENT_TIMESTAMP, 1)"));

            // The new domain gets the current setup so it finds the same assemblies and SQL file;
            // static state such as the database setting does not cross, hence SetData.
            AppDomain domain = AppDomain.CreateDomain("new start", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("database", GSqlDataAccessFactory.DatabaseFile);
            domain.SetData("name", name);
            try
            {
                domain.DoCallBack(StartFindAndRemove);
                // The string is built at 743: engine object type, stored type, and whether the
                // engine still has the name.
                Assert.Equal("BizComponent BizComponent removed", domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            // Checked from this domain after the other domain's removal.
            Assert.Equal(new[] { "BizComponent 0" }, Rows(name));
            Assert.Null(Publisher.GetPublished(name));
        }

        /// <summary>
        /// In a new application domain: starts as the host does, finds the component by another casing, removes it.
        /// </summary>
        private static void StartFindAndRemove()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            string name = (string)domain.GetData("name");
            // Set before the startup so the engine loads dynamic components from this test's file.
            GSqlDataAccessFactory.DatabaseFile = (string)domain.GetData("database");
            new MetadataEngineStartupListener().OnStart(new RuntimeEventArgs());

            // Looked up in upper case, so lookup by name ignores case in both the engine and the
            // storage.
            IBizComponentInfo component = MetadataEngineFactory.Engine.TryGetObject<IBizComponentInfo>(name.ToUpperInvariant());
            var storage = new DynamicMetadataStorage();
            storage.Reload();
            RootObjectType storedType = storage.GetStorageInfo(name.ToUpperInvariant()).MetadataType;
            DynamicBizComponentManager.RemoveDynamicBizComponent(name);
            // Only strings cross back, so the results are joined into one value.
            domain.SetData("result", component.ObjectType + " " + storedType + " " + (MetadataEngineFactory.Engine.HasObject(name) ? "kept" : "removed"));
        }

        [Fact]
        public void FailedSaveUndoesThePublicationAndRaisesNoEvent()
        {
            const string name = "Test.Dynamic.OrderArchive";
            // A file without the table makes the save fail after the component was built.
            this.UseNewDatabase(false);

            var error = Assert.Throws<VALRELIOMetadataException>(() => DynamicBizComponentManager.CreateBuilder(Source, "OrderArchive").SaveAndPublish());

            Assert.Contains(name, error.Message);
            // No record, no event and no engine object remain after the failure.
            Assert.Null(Publisher.GetPublished(name));
            Assert.Empty(this.published);
            Assert.Null(this.engine.TryGetObject(name));
        }

        [Fact]
        public void ComponentThatIsNotStoredCannotBeChangedPublishedOrRemoved()
        {
            const string name = "Test.Dynamic.Missing";
            Assert.Throws<VALRELIOMetadataException>(() => DynamicBizComponentManager.SetDisable(name));
            var error = Assert.Throws<VALRELIOMetadataException>(() => DynamicBizComponentManager.RemoveDynamicBizComponent(name));
            Assert.Contains(name, error.Message);
            Assert.Empty(this.unpublished);
            // The throw may come from CreateBuilder or from SaveAndPublish; both are inside the
            // lambda.
            var notFound = Assert.Throws<VALRELIOMetadataException>(() => DynamicBizComponentManager.CreateBuilder(name).SaveAndPublish());
            // Expected message built from the same key with an empty argument, so only the key's
            // text is compared.
            Assert.Equal(new VALRELIOMetadataException("000018$NOT_FOUND_DYNAMICBIZCIOMONENT", "").Message, notFound.Message);
        }
    }
}
