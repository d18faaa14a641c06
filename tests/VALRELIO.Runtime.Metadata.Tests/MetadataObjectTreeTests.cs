/*
 * Builds persistent entities in memory on a stub engine that reports design mode with
 * notifications enabled, then checks how the object tree responds to edits. Items added to a keyed
 * list take the list as owner and get an object path, renaming re-keys the list, and adding an
 * item to another list moves it. ExtData keys compare ignoring case. The entity's ListChanged,
 * MetadataPropertyChanged and MapChanged events are gathered into local lists to show which
 * notifications reached it.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// The metadata object tree: owners, object paths, keyed lists and change notification.
    /// </summary>
    public class MetadataObjectTreeTests
    {
        /// <summary>
        /// A design-time engine: the objects it holds send change notifications.
        /// </summary>
        private sealed class NotifyingEngine : IMetadataEngine
        {
            public bool DesignMode { get { return true; } }
            public bool NotifyEnabled { get { return true; } }
            /// <summary>
            /// Every lookup finds nothing; the entities are built directly, not fetched from this
            /// engine.
            /// </summary>
            public IRootMetadataObject GetObject(string fullName) { return null; }
            public T GetObject<T>(string fullName) where T : class { return null; }
            public IRootMetadataObject TryGetObject(string fullName) { return null; }
            public T TryGetObject<T>(string fullName) where T : class { return null; }
            public bool HasObject(string fullName) { return false; }
            public void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType) { }
        }

        private static PersistentEntityInfo NewEntity(string name)
        {
            // Each entity gets its own stub engine, whose flags make edits raise change events.
            return new PersistentEntityInfo { Namespace = "Acme.Crm", Name = name, Engine = new NotifyingEngine() };
        }

        [Fact]
        public void PropertyAddedToEntityGetsOwnerAndPathAndItsChangesReachTheEntity()
        {
            PersistentEntityInfo entity = NewEntity("Customer");
            var listChanges = new List<ListChangedEventArgs>();
            var propertyChanges = new List<PropertyChangedArgs>();
            entity.ListChanged += (sender, e) => listChanges.Add(e);
            entity.MetadataPropertyChanged += (sender, e) => propertyChanges.Add(e);

            var code = new PersistentPropertyInfo { Name = "Code" };
            entity.Properties.Add(code);

            // The owner is the Properties list, not the entity, and GetParent walks up past it to
            // the entity.
            Assert.Same(entity.Properties, code.Owner);
            Assert.Same(entity, code.GetParent<IPersistentEntityInfo>());
            // The path is relative to the entity and is formed from the list name and the item's
            // key.
            Assert.Equal("/properties[\"Code\"]", code.ObjectPath);
            ListChangedEventArgs added = Assert.Single(listChanges);
            Assert.Equal(ActionType.Add, added.ActionType);
            Assert.Same(code, added.NewValue);

            code.ColumnName = "F_CODE";
            // A change to a property of the child is raised again on the entity's
            // MetadataPropertyChanged.
            Assert.Contains(propertyChanges, e => e.PropertyName == "ColumnName" && (string)e.NewValue == "F_CODE");
        }

        [Fact]
        public void RenamingAnItemRekeysItsListUnlessTheNameIsTaken()
        {
            PersistentEntityInfo entity = NewEntity("Customer");
            var code = new PersistentPropertyInfo { Name = "Code" };
            entity.Properties.Add(code);
            entity.Properties.Add(new PersistentPropertyInfo { Name = "Title" });

            // Renaming moves the item to its new key, so the old key no longer finds it.
            code.Name = "CustomerCode";
            Assert.Same(code, entity.Properties["CustomerCode"]);
            Assert.False(entity.Properties.Contains("Code"));
            Assert.Equal("/properties[\"CustomerCode\"]", code.ObjectPath);

            code.Name = "Title";
            // Renaming to a key already used in the list is refused without an exception, and the
            // old name stays.
            Assert.Equal("CustomerCode", code.Name);
        }

        [Fact]
        public void AddingAnItemToAnotherListMovesIt()
        {
            PersistentEntityInfo customer = NewEntity("Customer");
            PersistentEntityInfo supplier = NewEntity("Supplier");
            var code = new PersistentPropertyInfo { Name = "Code" };
            customer.Properties.Add(code);

            // Adding the item to a second list takes it out of the first, so an item has a single
            // owner.
            supplier.Properties.Add(code);

            Assert.Empty(customer.Properties);
            Assert.Same(supplier, code.GetParent<IPersistentEntityInfo>());
        }

        [Fact]
        public void ExtendDataValuesAreKeyedAndComparedIgnoringCase()
        {
            PersistentEntityInfo entity = NewEntity("Customer");
            var mapChanges = new List<MapChangedEventArgs>();
            entity.MapChanged += (sender, e) => mapChanges.Add(e);

            entity.ExtData.SetValue("S_NeedAuth", "True");

            // The stored "True" matches "true", and GetBoolean parses the same value.
            Assert.True(entity.ExtData.HasExtendData("S_NeedAuth", "true"));
            Assert.True(entity.ExtData.GetBoolean("S_NeedAuth"));
            // The entry is also reachable by index, and its path uses the key as it was set.
            Assert.Equal("/extData[\"S_NeedAuth\"]", ((IOwnerAware)entity.ExtData[0]).ObjectPath);
            // One SetValue raises exactly one MapChanged.
            Assert.Single(mapChanges);
            entity.ExtData.RemoveByKey("S_NeedAuth");
            // With no value given, HasExtendData tests only whether the key is present.
            Assert.False(entity.ExtData.HasExtendData("S_NeedAuth"));
        }
    }
}
