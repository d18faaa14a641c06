/*
 * Round-trip tests for the metadata serializer on an entity, a table and a page built in code,
 * plus deep cloning of an entity. RoundTrip writes an object to a stream, reads it back and
 * requires identical XML from the copy and the original. Each test therefore first proves a
 * lossless cycle, then checks owner links and object paths that reading must rebuild. NewCustomer
 * supplies a two-property entity with a key, a not-null rule and a zh-CN alias.
 */
using System.Globalization;
using System.IO;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Model.UI;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Metadata objects written to XML and read back.
    /// </summary>
    public class SerializationTests
    {
        private static readonly CultureInfo Chinese = CultureInfo.GetCultureInfo("zh-CN");
        /// <summary>
        /// Shared singleton serializer; its string overload of SerializeObject gives the XML text
        /// used in comparisons.
        /// </summary>
        private static readonly MetadataSerializer Serializer = MetadataSerializer.Instance;

        private static T RoundTrip<T>(T obj) where T : class
        {
            using (var stream = new MemoryStream())
            {
                Serializer.SerializeObject(obj, stream);
                // Rewinds the stream so reading starts at the first byte written.
                stream.Position = 0;
                T back = (T)Serializer.DeserializeObject(stream);
                // Equal XML shows a lossless round trip; later asserts cover what an XML
                // comparison cannot show, such as owner references.
                Assert.Equal(Serializer.SerializeObject(obj), Serializer.SerializeObject(back));
                return back;
            }
        }

        private static PersistentEntityInfo NewCustomer()
        {
            var entity = new PersistentEntityInfo { Namespace = "Test.Serialization", Name = "Customer", TableName = "Test.Serialization.T_CUSTOMER" };
            entity.Alias.SetValue(Chinese, "客户");
            var id = new PersistentPropertyInfo { Name = "ID", ColumnName = "F_ID", DataType = new DataType { BasicType = BasicDataType.Long } };
            var code = new PersistentPropertyInfo { Name = "Code", ColumnName = "F_CODE", Length = 20, DataType = new DataType { BasicType = BasicDataType.String } };
            entity.Properties.Add(id);
            entity.Properties.Add(code);
            // The key names its property by name (ID) rather than holding the property object.
            entity.EntityKey = new EntityKeyInfo { PropertyName = "ID" };
            entity.Rules.Add(new NotNullRuleInfo { Name = "CodeRequired", PropertyName = "Code" });
            return entity;
        }

        [Fact]
        public void EntityComesBackWithItsPropertiesKeyRuleAndAliasOwnedInPlace()
        {
            PersistentEntityInfo back = RoundTrip(NewCustomer());

            Assert.Equal("Test.Serialization.Customer", back.FullName);
            Assert.Equal("客户", back.Alias.GetValue(Chinese));
            var code = (IPersistentPropertyInfo)back.Properties["Code"];
            Assert.Equal("F_CODE", code.ColumnName);
            Assert.Equal(BasicDataType.String, code.DataType.BasicType);
            // Object paths are rebuilt on read: a list item is addressed by its quoted name under
            // its owning list.
            Assert.Equal("/properties[\"Code\"]", code.ObjectPath);
            Assert.Equal("ID", back.EntityKey.PropertyName);
            // The key's owner is the entity itself, so its path is a plain /entityKey.
            Assert.Same(back, back.EntityKey.Owner);
            Assert.Equal("/entityKey", back.EntityKey.ObjectPath);
            Assert.Equal("Code", back.Rules["CodeRequired"].PropertyName);
            // The namespace is written as its own element, not only as part of the full name.
            Assert.Contains("<namespace>Test.Serialization</namespace>", Serializer.SerializeObject(back));
        }

        [Fact]
        public void TableComesBackWithItsColumnsAndPrimaryKey()
        {
            var table = new DataTableInfo { Namespace = "Test.Serialization", Name = "T_CUSTOMER", DbTableName = "T_CUSTOMER" };
            table.Columns.Add(new DataColumnInfo { Name = "F_ID", DbType = DbType.Number, Length = 18 });
            table.Columns.Add(new DataColumnInfo { Name = "F_NAME", DbType = DbType.NVarChar, Length = 50, IsMultilingual = true });
            table.PrimaryKey = new PrimaryKeyInfo { Name = "PK_CUSTOMER" };
            table.PrimaryKey.Columns.Add(new SortedColumnInfo { Name = "F_ID" });

            DataTableInfo back = RoundTrip(table);

            Assert.Equal(2, back.Columns.Count);
            Assert.True(back.Columns["F_NAME"].IsMultilingual);
            // The primary key's column list sits one level below the table, so the path joins
            // /primaryKey and /columns["F_ID"].
            Assert.Equal("/primaryKey/columns[\"F_ID\"]", ((IOwnerAware)back.PrimaryKey.Columns[0]).ObjectPath);
        }

        [Fact]
        public void PageComesBackWithItsViewsColumnsAndHeaderRows()
        {
            var page = new PageInfo { Namespace = "Test.Serialization", Name = "CustomerPage" };
            var grid = new GridViewInfo { Name = "grid" };
            grid.Columns.Add(new GridColumnInfo { Name = "code" });
            var row = new HeaderRowInfo();
            var cell = new HeaderColumnInfo { ColSpan = 2 };
            cell.Text.SetValue(Chinese, "基本信息");
            row.Add(cell);
            grid.Header.Add(row);
            page.Views.Add(grid);

            PageInfo back = RoundTrip(page);

            var backGrid = (GridViewInfo)back.Views["grid"];
            // A view's owner is the views collection rather than the page, yet the column path
            // still begins at /views["grid"].
            Assert.Same(back.Views, backGrid.Owner);
            Assert.Equal("/views[\"grid\"]/columns[\"code\"]", backGrid.Columns["code"].ObjectPath);
            // Header is indexed by row, then cell; Header[0][0] is the single cell added above.
            Assert.Equal(2, backGrid.Header[0][0].ColSpan);
            Assert.Equal("基本信息", backGrid.Header[0][0].Text.GetValue(Chinese));
        }

        [Fact]
        public void DeepCloneIsEqualAndDetached()
        {
            PersistentEntityInfo entity = NewCustomer();

            // The clone must serialize to the same XML as the original.
            var clone = (PersistentEntityInfo)entity.DeepClone();
            Assert.Equal(Serializer.SerializeObject(entity), Serializer.SerializeObject(clone));

            // Renaming the property in the clone leaves the original keyed by the old name, so the
            // two do not share property objects.
            clone.Properties["Code"].Name = "CustomerCode";
            Assert.True(entity.Properties.Contains("Code"));
            Assert.False(entity.Properties.Contains("CustomerCode"));

            // Cloning a single property yields a copy with no owner that still keeps its
            // persistent column name.
            IPropertyInfo property = entity.Properties["Code"].DeepClone<IPropertyInfo>();
            Assert.Null(property.Owner);
            Assert.Equal("F_CODE", ((IPersistentPropertyInfo)property).ColumnName);
        }
    }
}
