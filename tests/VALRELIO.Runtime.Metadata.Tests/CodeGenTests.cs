/*
 * Runs each code generator from CodeGeneratorFactory, plus GSqlCodeGenerator, against metadata
 * loaded through the shared TestEngine.Engine, and checks the files they write into a temporary
 * folder. Each test-class instance gets its own folder name from a fresh GUID, and xUnit calls
 * Dispose after every test, so the folder and everything generated in it are removed. Generated C#
 * passes through ReadCSharp, which fails the test unless the Mono compiler can parse the file,
 * before the text is searched for expected fragments. The XML, JavaScript, resx and script outputs
 * are read back directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.CodeGen;
using VALRELIO.Runtime.Metadata.CodeGen.Table;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Metadata.Model.Resource;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Table;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Code generation from the metadata of namespace Test.CodeGen (metadata/CodeGen): C# through the templates,
    /// iBATIS XML, client and server resources, the table script.
    /// </summary>
    public class CodeGenTests : IDisposable
    {
        /// <summary>
        /// The engine is shared by every test, so entities outside Test.CodeGen are handed to the
        /// generators as DeepClone copies rather than the engine's own instances.
        /// </summary>
        private readonly IMetadataEngine engine = TestEngine.Engine;
        /// <summary>
        /// Nothing here creates the folder, so it exists only once a generator has written into it,
        /// which is why Dispose checks for it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "codegen-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // A test can fail before any file is written, and Directory.Delete throws on a folder
            // that does not exist.
            if (Directory.Exists(this.dir))
            {
                // The delete is recursive because the generators write nested subfolders such as
                // Entities, Resources and scripts.
                Directory.Delete(this.dir, true);
            }
        }

        /// <summary>The generated C# file, after checking that the Mono compiler parses it.</summary>
        internal static string ReadCSharp(string file)
        {
            // --parse checks only syntax, so the file need not resolve the runtime types it names.
            // The path is quoted so that spaces in the temp path survive.
            var start = new ProcessStartInfo("mcs", "--parse \"" + file + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // mcs must be on the PATH; Process.Start throws when the program cannot be started.
            using (Process mcs = Process.Start(start))
            {
                // Both redirected streams are drained before WaitForExit, and their combined text
                // becomes the failure message.
                string output = mcs.StandardOutput.ReadToEnd() + mcs.StandardError.ReadToEnd();
                mcs.WaitForExit();
                Assert.True(mcs.ExitCode == 0, file + ": " + output);
            }
            return File.ReadAllText(file);
        }

        [Fact]
        public void EntityGeneratesItsPropertiesAndKeepsTheEditablePart()
        {
            var generator = CodeGeneratorFactory.GetEntityGenerator(this.engine);
            var product = this.engine.GetObject<IEntityInfo>("Test.CodeGen.Product");

            // GenerateEntity returns the paths it wrote: a readonly part holding the generated
            // members, and an editable partial class as files[1].
            string[] files = generator.GenerateEntity(product, this.dir);

            // The returned paths must match what GetGeneratedEntityFiles predicts for the same
            // entity and folder.
            Assert.Equal(generator.GetGeneratedEntityFiles(product, this.dir), files);
            string code = ReadCSharp(Path.Combine(this.dir, "Entities", "Product.Readonly.cs"));
            Assert.Contains("namespace Test.CodeGen.Entities", code);
            // Product derives from Goods, so the generated class names its base by full name. An
            // enum property such as Level is read through a cast of Get, and the key property is
            // copied into k.Value.
            Assert.Contains("public partial class Product : Test.CodeGen.Entities.Goods", code);
            Assert.Contains("public MultilingualString Title", code);
            Assert.Contains("return this.GetMultilingualString(P_Title);", code);
            Assert.Contains("this.SetDecimal(P_Price, value);", code);
            Assert.Contains("return (ProductLevel)this.Get(P_Level);", code);
            Assert.Contains("public StringList Tags", code);
            Assert.Contains("k.Value = this.Id;", code);
            Assert.Contains("public partial class Product", ReadCSharp(files[1]));

            // Overwriting the editable part simulates a hand edit. A second run then returns a
            // single path, and the edited text is still there, so an existing editable part is
            // left untouched.
            File.WriteAllText(files[1], "// edited");
            Assert.Single(generator.GenerateEntity(product, this.dir));
            Assert.Equal("// edited", File.ReadAllText(files[1]));
        }

        [Fact]
        public void EntityServiceDeclaresTheOperationsAndPublishesTheirEvents()
        {
            var generator = CodeGeneratorFactory.GetEntityGenerator(this.engine);
            var product = this.engine.GetObject<IEntityInfo>("Test.CodeGen.Product");

            // files[0] holds the interface and the abstract base service, and files[1] the
            // concrete service that overrides each operation.
            string[] files = generator.GenerateService(product, this.dir);

            Assert.Equal(generator.GetGeneratedServiceFiles(product, this.dir), files);
            string code = ReadCSharp(files[0]);
            Assert.Contains("public partial interface IProductService : Test.CodeGen.Services.IGoodsService<Product>", code);
            Assert.Contains("Boolean ChangePrice(KeyCriteria<System.Int64> key, Decimal price);", code);
            Assert.Contains("public abstract partial class AbstractProductService : Test.CodeGen.Services.GoodsService<Product>, IProductService", code);
            // The operation's argument price is published under the event argument name newPrice,
            // after the call (EventType.After).
            Assert.Contains("argsDictionary.Add(\"newPrice\", price);", code);
            Assert.Contains("EventEngine.Publish(this, \"PriceChanged\", \"ChangePrice\", this.GetMetadataName(), EventType.After, argsDictionary);", code);
            Assert.Contains("public override Boolean ChangePrice(KeyCriteria<System.Int64> key, Decimal price)", ReadCSharp(files[1]));

            // Order is a root entity here, so its abstract service derives from
            // VALRELIOEntityService with the entity's System.String key, not from a generated base
            // service.
            string rootService = ReadCSharp(generator.GenerateService((IEntityInfo)this.engine.GetObject("Test.Helpers.Order").DeepClone(), this.dir)[0]);
            Assert.Contains("public abstract partial class AbstractOrderService : VALRELIOEntityService<System.String, Order>, IOrderService", rootService);
        }

        [Fact]
        public void AbstractEntityGetsAGenericServiceOverItsSubEntities()
        {
            var goods = this.engine.GetObject<IEntityInfo>("Test.CodeGen.Goods");

            string[] files = CodeGeneratorFactory.GetEntityGenerator(this.engine).GenerateService(goods, this.dir);

            string code = ReadCSharp(files[0]);
            // For the abstract Goods, the operation is declared once on Goods and once on TEntity.
            // The Goods-typed version forwards to the TEntity version by casting both the
            // interface and the argument.
            Assert.Contains("Goods Rename(Goods goods, String code);", code);
            Assert.Contains("public partial interface IGoodsService<TEntity> : IBaseEntityService<System.Int64, TEntity> where  TEntity : Goods", code);
            Assert.Contains("TEntity Rename(TEntity goods, String code);", code);
            Assert.Contains("return ((IGoodsService<TEntity>)this).Rename((TEntity)goods, code);", code);
            // files[1] is the generic GoodsService<TEntity>, constrained to Goods, which the
            // Product service checked above derives from.
            Assert.Contains("public abstract class GoodsService<TEntity> : AbstractGoodsService<TEntity> where TEntity : Goods", ReadCSharp(files[1]));

            // Document gets a generic service because it is a root entity, so the service derives
            // directly from VALRELIOEntityService with its string key.
            string rootService = ReadCSharp(CodeGeneratorFactory.GetEntityGenerator(this.engine).GenerateService((IEntityInfo)this.engine.GetObject("Test.Sql.Document").DeepClone(), this.dir)[0]);
            Assert.Contains("public abstract partial class AbstractDocumentService<TEntity> : VALRELIOEntityService<System.String, TEntity>, IDocumentService", rootService);
        }

        [Fact]
        public void EnumGeneratesItsItemsWithTheirValues()
        {
            var level = this.engine.GetObject<IEnumInfo>("Test.CodeGen.ProductLevel");

            // Assert.Single both checks that exactly one file is produced and returns its path.
            string file = Assert.Single(CodeGeneratorFactory.GetEnumGenerator(this.engine).Generate(level, this.dir));

            string code = ReadCSharp(file);
            Assert.Contains("public enum ProductLevel", code);
            // The expected fragments include a newline and an eight-space indent, so a whitespace
            // change in the enum template breaks these checks.
            Assert.Contains("[EnumValue(\"N\")]\n        Normal,", code);
            Assert.Contains("[EnumValue(\"P\")]\n        Premium,", code);
        }

        [Fact]
        public void PocoGeneratesAPlainClass()
        {
            var priceInfo = this.engine.GetObject<IEntityInfo>("Test.CodeGen.PriceInfo");

            // The POCO generator writes one file, a plain partial class with auto-properties.
            string file = Assert.Single(CodeGeneratorFactory.GetPocoGenerator(this.engine).Generate(priceInfo, this.dir));

            string code = ReadCSharp(file);
            Assert.Contains("public partial class PriceInfo", code);
            Assert.Contains("public Decimal Amount { get; set; }", code);
            Assert.Contains("public String Currency { get; set; }", code);
        }

        [Fact]
        public void FacadeServiceDeclaresItsOperations()
        {
            var generator = CodeGeneratorFactory.GetServiceGenerator(this.engine);
            var pricing = this.engine.GetObject<IServiceInfo>("Test.CodeGen.Pricing");

            // files[0] holds the interface and the abstract base derived from VALRELIOService;
            // files[1] holds the concrete class, which overrides void operations as well.
            string[] files = generator.Generate(pricing, this.dir);

            Assert.Equal(generator.GetGeneratedFiles(pricing, this.dir), files);
            string code = ReadCSharp(files[0]);
            Assert.Contains("public partial interface IPricingService : IBusinessService", code);
            Assert.Contains("Decimal Quote(Product product, Int32 quantity);", code);
            Assert.Contains("void Reset();", code);
            Assert.Contains("public abstract partial class AbstractPricingService : VALRELIOService, IPricingService", code);
            string service = ReadCSharp(files[1]);
            Assert.Contains("public class PricingService : AbstractPricingService", service);
            Assert.Contains("public override void Reset()", service);
        }

        [Fact]
        public void NamedSqlGeneratesOneMethodPerStatement()
        {
            var productSql = this.engine.GetObject<INamedSqlInfo>("Test.CodeGen.ProductSql");

            // A single static utility class is produced. Each statement becomes a static method
            // that fills a dictionary by parameter name and runs a SqlMapExecutor keyed by the
            // statement's full name, with dsName defaulting to "default". The method returns a
            // list, a scalar through QueryForObject, or the update count cast to Int32.
            string file = Assert.Single(CodeGeneratorFactory.GetNamedSqlGenerator(this.engine).Generate(productSql, this.dir));

            string code = ReadCSharp(file);
            Assert.Contains("public static class ProductSqlUtils", code);
            Assert.Contains("IList<Test.CodeGen.Entities.Product> FindByLevel(Test.CodeGen.Entities.ProductLevel level , string dsName = \"default\")", code);
            Assert.Contains("dict.Add(\"level\", level);", code);
            Assert.Contains("new SqlMapExecutor(\"Test.CodeGen.ProductSql.FindByLevel\", dsName)", code);
            Assert.Contains("return executor.QueryForObject<System.Int32>(dict);", code);
            Assert.Contains("public static System.Int32 SetPrice(Decimal price,String code , string dsName = \"default\")", code);
            Assert.Contains("return (System.Int32)executor.Update(dict);", code);
        }

        [Fact]
        public void NamedSqlXmlHoldsOneSqlMapPerStatement()
        {
            var productSql = this.engine.GetObject<INamedSqlInfo>("Test.CodeGen.ProductSql");
            var maps = new Dictionary<string, XDocument>();

            // The callback receives each map name with its stream. Dictionary.Add throws on a
            // repeated name, so every statement must produce a distinct map name.
            CodeGeneratorFactory.GetNamedSqlGenerator(this.engine).GenerateNamedSqlXml(productSql, (name, stream) => maps.Add(name, XDocument.Load(stream)));

            XNamespace ibatis = "http://ibatis.apache.org/mapping";
            // The comparison is ordered, so it relies on the keys enumerating in the order the
            // callback was called: FindByLevel, CountAll, SetPrice.
            Assert.Equal(new[] { "Test.CodeGen.ProductSql.FindByLevel", "Test.CodeGen.ProductSql.CountAll", "Test.CodeGen.ProductSql.SetPrice" }, maps.Keys);
            XElement select = maps["Test.CodeGen.ProductSql.FindByLevel"].Descendants(ibatis + "select").Single();
            Assert.Equal("Test.CodeGen.ProductSql.ProductMap", (string)select.Attribute("resultMap"));
            // The enum parameter is written with a handler in the inline parameter, and the enum
            // result column is written as column|enum full name.
            Assert.Contains("WHERE F_LEVEL = #level,handler=GDOEnumCallback#", select.Value);
            XElement level = maps["Test.CodeGen.ProductSql.FindByLevel"].Descendants(ibatis + "result").Single(r => (string)r.Attribute("property") == "Level");
            Assert.Equal("F_LEVEL|Test.CodeGen.ProductLevel", (string)level.Attribute("column"));
            XElement update = maps["Test.CodeGen.ProductSql.SetPrice"].Descendants(ibatis + "update").Single();
            Assert.Equal("System.Int32", (string)update.Attribute("resultClass"));
            Assert.Contains("SET F_PRICE = #price# WHERE F_CODE = #code#", update.Value);
        }

        [Fact]
        public void ClientResourcesHoldTheClientItemsPerCulture()
        {
            var generator = CodeGeneratorFactory.GetClientResourceGenerator(this.engine);
            var texts = this.engine.GetObject<IResourceInfo>("Test.CodeGen.Texts");

            // The client generator writes one .js file per culture into a folder built from the
            // namespace segments and the resource name. Both sides are sorted before comparing
            // because the test does not fix the return order.
            string[] files = generator.Generate(texts, this.dir);

            string folder = Path.Combine(this.dir, "Test", "CodeGen", "Texts");
            Assert.Equal(new[] { Path.Combine(folder, "Texts.en-US.js"), Path.Combine(folder, "Texts.zh-CN.js") }, files.OrderBy(f => f));
            Assert.Equal(files.OrderBy(f => f), generator.GetGeneratedFiles(texts, this.dir).OrderBy(f => f));
            string js = File.ReadAllText(Path.Combine(folder, "Texts.zh-CN.js"));
            Assert.Contains("Ext.ns(\"Test.CodeGen\");", js);
            Assert.Contains("Test.CodeGen.Texts = {", js);
            Assert.Contains("Save:\"保存\"", js);
            Assert.Contains("Close:\"关闭\"", js);
            // Welcome appears in the server resx but not in this script, so only client items
            // reach the JavaScript.
            Assert.DoesNotContain("Welcome", js);
            // Double quotes inside a value come out backslash-escaped in the JavaScript string;
            // the C# literal doubles that escaping.
            Assert.Contains("Close:\"Close \\\"now\\\"\"", File.ReadAllText(Path.Combine(folder, "Texts.en-US.js")));
        }

        [Fact]
        public void ServerResourcesHoldTheServerItemsPerCultureOnEveryRun()
        {
            var generator = CodeGeneratorFactory.GetServerResourceGenerator(this.engine);
            var texts = this.engine.GetObject<IResourceInfo>("Test.CodeGen.Texts");

            // Generating twice checks that a second run writes and returns the files again, unlike
            // the entity generator's editable part.
            generator.Generate(texts, this.dir);
            string[] files = generator.Generate(texts, this.dir);

            Assert.Equal(files.OrderBy(f => f), generator.GetGeneratedFiles(texts, this.dir).OrderBy(f => f));
            XDocument resx = XDocument.Load(Path.Combine(this.dir, "Resources", "Test.CodeGen.Texts.zh-CN.resx"));
            // ToDictionary throws on a repeated name, so each resx data name must be unique.
            Dictionary<string, string> values = resx.Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
            // The equality demands exactly Save and Welcome, so the client-only item Close is left
            // out of the server resources.
            Assert.Equal(new Dictionary<string, string> { { "Save", "保存" }, { "Welcome", "欢迎" } }, values);
        }

        [Fact]
        public void TableScriptDropsAndCreatesTheDatabaseObjectsOfTheTable()
        {
            var table = this.engine.GetObject<IDataTableInfo>("Test.CodeGen.T_PRODUCT");
            string file = Path.Combine(this.dir, "scripts", "product");

            // GenerateGSqlFlag.All asks for both the drop and the create statements. The path is
            // given without an extension, and the script is read back with .gsql appended.
            new GSqlCodeGenerator().Generate(table, file, GenerateGSqlFlag.All);

            // Line endings are normalized so that the \n in the expected fragments matches on any
            // platform.
            string script = File.ReadAllText(file + ".gsql").Replace(Environment.NewLine, "\n");
            Assert.Contains("ALTER TABLE CG_PRODUCT DROP CONSTRAINT FK_PRODUCT_CATEGORY;", script);
            Assert.Contains("IF EXISTS_OBJECT('CG_PRODUCT', 'U') = TRUE THEN\n  DROP TABLE CG_PRODUCT;", script);
            // The metadata table T_PRODUCT is created under the physical name CG_PRODUCT, while
            // the primary key constraint keeps the metadata name, PK_T_PRODUCT.
            Assert.Contains("CREATE TABLE CG_PRODUCT (F_ID NUMBER(19,0) NOT NULL ,", script);
            Assert.Contains("CONSTRAINT PK_T_PRODUCT PRIMARY KEY (F_ID ASC) );", script);
            Assert.Contains("ALTER TABLE CG_PRODUCT\nADD CONSTRAINT FK_PRODUCT_CATEGORY FOREIGN KEY \n(F_CATEGORY) REFERENCES CG_CATEGORY(F_ID);", script);
            // The multilingual Title becomes one column per supported culture key. Each column
            // gets an index numbered by the key's position: with two keys, IX_TIT_0 and IX_TIT_1.
            string[] keys = SystemInfo.Instance.SupportedCultureKeys;
            for (int i = 0; i < keys.Length; i++)
            {
                Assert.Contains("F_TITLE_" + keys[i] + " NVARCHAR(200) ,", script);
                Assert.Contains("CREATE INDEX IX_TIT_" + i + " ON CG_PRODUCT (F_TITLE_" + keys[i] + " ASC);", script);
                Assert.Contains("DROP INDEX IX_TIT_" + i + " ON CG_PRODUCT;", script);
            }
        }
    }
}
