/*
 * Loads inheriting pages and a customised entity through the engine and writes them back with
 * MetadataSerializer, checking both directions. Loaded objects carry their parent page's or core
 * copy's parts merged in, while saved XML holds only what the object itself changes. Save turns an
 * object into an XmlDocument so that Names can pull node texts out by XPath. One test round-trips
 * a newly created child page through a stream. The entity test uses an engine of its own, so state
 * from the shared engine does not end up in its saved XML.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.ModelTree.InternalTool;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Page inheritance and customised metadata: merged when the engine loads them, split when the serializer saves them.
    /// The core copies of customised documents are in coremetadata/ (app setting VALRELIO.CoreMetadataFolder).
    /// </summary>
    public class InheritanceTests
    {
        private static XmlDocument Save(IRootMetadataObject rootObject)
        {
            XmlDocument document = new XmlDocument();
            // The serializer's string output is parsed back into a document so the tests can query
            // it with XPath.
            document.LoadXml(MetadataSerializer.Instance.SerializeObject(rootObject));
            return document;
        }

        private static string[] Names(XmlDocument document, string xpath)
        {
            // Returns matched node texts in document order. An XPath that matches nothing gives an
            // empty array, which is what the Assert.Empty checks rely on.
            return document.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        }

        [Fact]
        public void ChildPageLoadsWithItsParentsPartsAndSavesOnlyItsChanges()
        {
            PageInfo child = TestEngine.Engine.GetObject<PageInfo>("Test.Inheritance.ChildPage");

            // The child shows the parent's views, and grid is flagged as inherited.
            Assert.Equal(new[] { "grid", "form" }, child.Views.Select(v => v.Name));
            Assert.True(child.Views["grid"].IsInherited);
            // The parent's save and delete come first, then the child's own print. Save is hidden
            // by the child, and delete keeps the parent's setting.
            Assert.Equal(new[] { "save", "delete", "print" }, child.Actions.Select(a => a.Name));
            Assert.True(child.Actions["save"].Hidden);
            Assert.False(child.Actions["delete"].Hidden);

            XmlDocument saved = Save(child);
            // No views are written at all, because the child does not change any of the inherited
            // views.
            Assert.Empty(Names(saved, "page/views/*/name"));
            // Save is written because the child changed its Hidden flag, and print because it is
            // the child's own action. The unchanged delete is left out, and the parent's name is
            // written alongside.
            Assert.Equal(new[] { "save", "print" }, Names(saved, "page/actions/action/name"));
            Assert.Equal("true", saved.SelectSingleNode("page/actions/action[name='save']/hidden").InnerText);
            Assert.Equal("Test.Inheritance.BasePage", saved.SelectSingleNode("page/parentPageName").InnerText);
        }

        [Fact]
        public void KeyedItemsOfAChildPageAreMergedAndSavedByTheirKey()
        {
            PageInfo child = TestEngine.Engine.GetObject<PageInfo>("Test.Inheritance.ChildPage");

            Assert.Equal("blue", child.ExtData.GetValue("color"));
            Assert.Equal("big", child.ExtData.GetValue("size"));

            XmlDocument saved = Save(child);
            // Only color is written, so color is the child's own entry while size is supplied by
            // the parent when loading.
            Assert.Equal(new[] { "color" }, Names(saved, "page/extData/entry/key"));
            Assert.Equal("blue", saved.SelectSingleNode("page/extData/entry/value").InnerText);
        }

        [Fact]
        public void PageInheritsThroughItsParentPagesOwnParent()
        {
            PageInfo grandChild = TestEngine.Engine.GetObject<PageInfo>("Test.Inheritance.GrandChildPage");

            // Chart comes from the grandchild, while save's Hidden flag and the color entry come
            // from ChildPage, so merging spans two levels.
            Assert.Equal(new[] { "grid", "form", "chart" }, grandChild.Views.Select(v => v.Name));
            Assert.True(grandChild.Actions["save"].Hidden);
            Assert.Equal("blue", grandChild.ExtData.GetValue("color"));
        }

        [Fact]
        public void ChildPageCreatedFromAPageSavesItsChangeAndLoadsAgainWithItsParentsParts()
        {
            IMetadataEngine engine = TestEngine.Engine;
            // A page created from BasePage starts with the parent's views before anything is
            // changed.
            PageInfo child = engine.GetObject<PageInfo>("Test.Inheritance.BasePage").CreateChildPage("Test.Inheritance.NewPage");
            Assert.Equal(new[] { "grid", "form" }, child.Views.Select(v => v.Name));
            child.Actions["delete"].Hidden = true;

            using (MemoryStream stream = new MemoryStream())
            {
                MetadataSerializer.Instance.SerializeObject(child, stream);
                // Writing leaves the stream at its end, so it is rewound before each read.
                stream.Position = 0;
                XmlDocument saved = new XmlDocument();
                saved.Load(stream);
                Assert.Empty(Names(saved, "page/views/*/name"));
                // Only the action whose Hidden flag was changed is written, not the views or
                // actions taken from the parent.
                Assert.Equal(new[] { "delete" }, Names(saved, "page/actions/action/name"));

                stream.Position = 0;
                // Deserializing with the engine lets the loader pull BasePage's parts back in
                // around the saved change.
                PageInfo loaded = (PageInfo)MetadataSerializer.Instance.Deserialize(stream, "Test.Inheritance.NewPage", RootObjectType.Page, engine).MetadataObject;
                Assert.Equal(new[] { "grid", "form" }, loaded.Views.Select(v => v.Name));
                Assert.Equal(new[] { "save", "delete" }, loaded.Actions.Select(a => a.Name));
                Assert.True(loaded.Actions["delete"].Hidden);
            }
        }

        [Fact]
        public void ChildOfAPageMissingFromTheEngineIsRefused()
        {
            // The page knows the engine but is not held by it, so creating a child from it has no
            // parent to find.
            PageInfo unknown = new PageInfo { Namespace = "Test.Inheritance", Name = "UnknownPage", Engine = TestEngine.Engine };

            // Assert.Throws requires exactly Exception, not a subclass, and the message must name
            // the page that is missing from the engine.
            Exception error = Assert.Throws<Exception>(() => unknown.CreateChildPage("Test.Inheritance.OrphanPage"));
            Assert.Contains("Test.Inheritance.UnknownPage", error.Message);
        }

        [Fact]
        public void CustomisedEntityLoadsMergedWithItsCoreCopyAndSavesOnlyItsDifferences()
        {
            // an engine of its own: other tests' walks of the shared engine read the entity's lazy members, which are saved too
            IMetadataEngine engine = new RuntimeMetadataEngine(new CompositeMetadataContainer("test",
                new RuntimeMetadataContainer(new AssemblyMetadataStorage(typeof(InheritanceTests).Assembly.Location)), true));
            PersistentEntityInfo customer = engine.GetObject<PersistentEntityInfo>("Test.Inheritance.Customer");

            // IsUserDefine marks the entity as customised, and the same flag is written back as
            // true below.
            Assert.True(customer.IsUserDefine);
            Assert.Equal(new[] { "Code", "Phone", "Title" }, customer.Properties.Select(p => p.Name));
            PersistentPropertyInfo title = (PersistentPropertyInfo)customer.Properties["Title"];
            Assert.Equal("无", title.DefaultValue);
            // Title's saved element holds only name and defaultValue, so its Length of 50 is
            // supplied by the core copy.
            Assert.Equal(50, title.Length);
            Assert.Equal("F_CODE", ((PersistentPropertyInfo)customer.Properties["Code"]).ColumnName);

            XmlDocument saved = Save(customer);
            // Title and Phone are written, and Code is left out because it does not differ from
            // the core copy.
            Assert.Equal(new[] { "Title", "Phone" }, Names(saved, "persistentEntity/properties/persistentProperty/name"));
            Assert.Equal(new[] { "name", "defaultValue" },
                saved.SelectNodes("persistentEntity/properties/persistentProperty[name='Title']/*").Cast<XmlNode>().Select(n => n.Name));
            // Phone's pos of 1 matches its zero-based index in the merged property list.
            Assert.Equal("1", saved.SelectSingleNode("persistentEntity/properties/persistentProperty[name='Phone']/@pos").Value);
            Assert.Equal("true", saved.SelectSingleNode("persistentEntity/isUserDefine").InnerText);
        }
    }
}
