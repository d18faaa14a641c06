using System.Linq;
using System.Xml;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Customised metadata: merged when the engine loads it, split when the serializer saves it.
    /// The core copies of customised documents are in coremetadata/ (app setting VALRELIO.CoreMetadataFolder).
    /// </summary>
    public class InheritanceTests
    {
        private static XmlDocument Save(IRootMetadataObject rootObject)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(MetadataSerializer.Instance.SerializeObject(rootObject));
            return document;
        }

        private static string[] Names(XmlDocument document, string xpath)
        {
            return document.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        }

        [Fact]
        public void CustomisedEntityLoadsMergedWithItsCoreCopyAndSavesOnlyItsDifferences()
        {
            PersistentEntityInfo customer = TestEngine.Engine.GetObject<PersistentEntityInfo>("Test.Inheritance.Customer");

            Assert.True(customer.IsUserDefine);
            Assert.Equal(new[] { "Code", "Phone", "Title" }, customer.Properties.Select(p => p.Name));
            PersistentPropertyInfo title = (PersistentPropertyInfo)customer.Properties["Title"];
            Assert.Equal("无", title.DefaultValue);
            Assert.Equal(50, title.Length);
            Assert.Equal("F_CODE", ((PersistentPropertyInfo)customer.Properties["Code"]).ColumnName);

            XmlDocument saved = Save(customer);
            Assert.Equal(new[] { "Title", "Phone" }, Names(saved, "persistentEntity/properties/persistentProperty/name"));
            Assert.Equal(new[] { "name", "defaultValue" },
                saved.SelectNodes("persistentEntity/properties/persistentProperty[name='Title']/*").Cast<XmlNode>().Select(n => n.Name));
            Assert.Equal("1", saved.SelectSingleNode("persistentEntity/properties/persistentProperty[name='Phone']/@pos").Value);
            Assert.Equal("true", saved.SelectSingleNode("persistentEntity/isUserDefine").InnerText);
        }
    }
}
