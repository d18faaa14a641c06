/*
 * Tests the page code generator on the Test.PageGen.OrderPage metadata. It covers controller
 * classes, .aspx or .jsx markup, the page script, localized .resx files, copied icons, the preview
 * builder and the script merge routine. Each test instance gets fresh temp folders: userDir holds
 * an approve.png icon that generation should copy, and dir receives output under
 * Test/PageGen/OrderPage, mirroring the page's full name. GenerateWebResource logs every file the
 * generator asks to remove into removed before deleting it, so tests can check which older outputs
 * were dropped. Dispose deletes both folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using VALRELIO.Runtime.Metadata.CodeGen;
using VALRELIO.Runtime.Metadata.CodeGen.Generator;
using VALRELIO.Runtime.Metadata.Model.UI;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Page generation from the page Test.PageGen.OrderPage (metadata/PageGen): controller, ASPX/JSX, JS and the
    /// App_LocalResources .resx files; the ASPX preview; the JS merge. The layout template comes from the library's
    /// Templates/Page/Layout/Vm (the system folder is the test's base directory), the icon from the user folder.
    /// </summary>
    public class PageGenTests : IDisposable
    {
        /// <summary>
        /// Looked up once per test instance from the shared engine; every generator call in this
        /// class uses this page.
        /// </summary>
        private readonly IPageInfo page = TestEngine.Engine.GetObject<IPageInfo>("Test.PageGen.OrderPage");
        /// <summary>
        /// The base directory serves as the system folder where the generator finds the layout
        /// templates shipped with the library.
        /// </summary>
        private readonly string sysDir = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string userDir = Path.Combine(Path.GetTempPath(), "pagegen-user-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Separate GUID-named folders per instance keep the user input (the icon) apart from
        /// generated output and let instances run without sharing files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pagegen-" + Guid.NewGuid().ToString("N"));
        private readonly string pageDir;
        private readonly List<string> removed = new List<string>();

        public PageGenTests()
        {
            Directory.CreateDirectory(Path.Combine(this.userDir, "Images", "Icons"));
            File.WriteAllText(Path.Combine(this.userDir, "Images", "Icons", "approve.png"), "icon");
            // Output folder for the page, built from its namespace parts and name. It is only
            // computed here; generation creates it.
            this.pageDir = Path.Combine(this.dir, "Test", "PageGen", "OrderPage");
        }

        /// <summary>
        /// dir may not exist if a test wrote nothing into it, hence the check. userDir always
        /// exists because the constructor creates it.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(this.userDir, true);
            if (Directory.Exists(this.dir))
            {
                Directory.Delete(this.dir, true);
            }
        }

        /// <summary>
        /// Calls GenerateWebResource with a removal callback that records the files in removed and
        /// then deletes them. languages picks which culture .resx files are written; even an empty
        /// list yields a zh-CN file, as the separate-page test relies on. isSeperate switches
        /// between views inline in the .aspx and a separate .jsx.
        /// </summary>
        private string[] GenerateWebResource(bool isSeperate, params string[] languages)
        {
            IPageCodeGenerator generator = CodeGeneratorFactory.GetPageGenerator(this.sysDir, this.userDir, languages);
            return generator.GenerateWebResource(this.page, this.dir, isSeperate, files =>
            {
                this.removed.AddRange(files);
                Array.ForEach(files, File.Delete);
            });
        }

        /// <summary>The resource key that the markup gives the component, and the .resx values by resource name.</summary>
        private static Dictionary<string, string> ReadResx(string file)
        {
            // Maps each data element's name attribute to the text of its value element.
            // ToDictionary throws on a repeated name, so a duplicate key in a generated .resx
            // fails the test.
            return XDocument.Load(file).Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
        }

        private static string ResourceKey(string markup, string id)
        {
            // Finds the tag whose ID is exactly id and captures its meta:resourcekey; [^>]* keeps
            // the search inside that one tag. When nothing matches, the result is an empty string,
            // so the key becomes ".Header" and the lookup fails.
            return Regex.Match(markup, "ID=\"" + id + "\"[^>]*meta:resourcekey=\"([^\"]+)\"").Groups[1].Value;
        }

        [Fact]
        public void PageGivesItsControllerAspxScriptAndResources()
        {
            // GenerateController returns two paths. Index 1 is the generated class deriving from
            // PageUIController; index 0 is the partial class that the second-run test edits by
            // hand.
            string[] controllers = CodeGeneratorFactory.GetPageGenerator(this.sysDir, this.userDir, null).GenerateController(this.page, this.dir);
            string[] files = this.GenerateWebResource(false, "zh-CN", "en-US");

            Assert.Contains("public partial class OrderPageUIController : PageUIController", CodeGenTests.ReadCSharp(controllers[1]));
            Assert.Contains("public partial class OrderPageUIController", CodeGenTests.ReadCSharp(controllers[0]));
            string aspx = File.ReadAllText(Path.Combine(this.pageDir, "OrderPage.aspx"));
            // The file may start with a UTF-8 byte order mark, so that mark is trimmed before the
            // prefix check.
            Assert.StartsWith("<%@ Page Language=\"C#\"", aspx.TrimStart('\uFEFF'));
            Assert.Contains("<valrelio:DataSource ID=\"Order\" DataType=\"Test.PageGen.Order\" IsCollection=\"true\" AutoLoad=\"true\">", aspx);
            Assert.Contains("<valrelio:Action ID=\"approve\" Handler=\"approveOrder\"", aspx);
            Assert.Contains("<valrelio:NotNullRule ID=\"orderNoRequired\"", aspx);
            Assert.Contains("<valrelio:BorderLayout ID=\"layout\" runat=\"server\">", aspx);
            Assert.Contains("<valrelio:GridView ID=\"orderGrid\" runat=\"server\" DataSource=\"Order\"", aspx);
            Assert.Contains("<valrelio:Button ID=\"btnApprove\" Action=\"approve\"", aspx);
            Assert.Contains("<valrelio:Listener Event=\"rowdblclick\" Handler=\"openOrder\" />", aspx);
            Assert.Contains("<valrelio:NumberColumn ID=\"colAmount\" DataIndex=\"Amount\"", aspx);
            Assert.Contains("<valrelio:Tab ID=\"tabForm\" ViewRef=\"orderForm\"", aspx);
            Assert.Contains("<valrelio:TextField ID=\"fldOrderNo\" DataIndex=\"OrderNo\"", aspx);
            // The icon taken from userDir/Images/Icons is referenced relative to the Images
            // folder.
            Assert.Contains("CustomIcons=\"['Icons/approve.png']\"", aspx);
            string[] lines = aspx.Split('\n');
            int columns = Array.FindIndex(lines, l => l.Trim() == "<Columns>");
            // Indentation is checked by the column of '<': the line after <Columns> must start
            // further right than <Columns> itself.
            Assert.True(lines[columns + 1].IndexOf('<') > lines[columns].IndexOf('<'), "nested elements are indented");

            // The header key is read from the markup rather than hard-coded, so the test follows
            // whatever key naming the generator uses.
            string header = ResourceKey(aspx, "colOrderNo") + ".Header";
            Assert.Equal("订单号", ReadResx(Path.Combine(this.pageDir, "App_LocalResources", "OrderPage.aspx.zh-CN.resx"))[header]);
            Assert.Equal("Order number", ReadResx(Path.Combine(this.pageDir, "App_LocalResources", "OrderPage.aspx.en-US.resx"))[header]);
            // With zh-CN and en-US requested, the neutral .resx carries the zh-CN text; when only
            // en-US is requested, it carries the English text instead.
            Assert.Equal("订单号", ReadResx(Path.Combine(this.pageDir, "App_LocalResources", "OrderPage.aspx.resx"))[header]);
            string js = File.ReadAllText(Path.Combine(this.pageDir, "OrderPage.js"));
            Assert.Contains("Test.PageGen.OrderPage = {", js);
            Assert.Contains("approveOrder: function (sender) {", js);
            Assert.Contains("openOrder: function (grid, rowIndex) {", js);
            // The icon is copied to dir/Common/Images/Icons, and its path is part of the returned
            // file list.
            string icon = Path.Combine(this.dir, "Common", "Images", "Icons", "approve.png");
            Assert.Equal("icon", File.ReadAllText(icon));
            Assert.Contains(icon, files);
        }

        [Fact]
        public void SecondRunKeepsTheHandWrittenHandlerAndController()
        {
            IPageCodeGenerator generator = CodeGeneratorFactory.GetPageGenerator(this.sysDir, this.userDir, null);
            string[] controllers = generator.GenerateController(this.page, this.dir);
            this.GenerateWebResource(false);
            string script = Path.Combine(this.pageDir, "OrderPage.js");
            // Simulates hand edits after a first run. A placeholder summary comment in the approve
            // handler's body is replaced with code, and a comment is appended to the controller's
            // partial file.
            File.WriteAllText(script, File.ReadAllText(script).Replace("///<summary>审批:approve</summary>", "alert('approved');"));
            File.AppendAllText(controllers[0], "// hand-written");

            // A new generator is used for the second run, so no state held by the first generator
            // can account for the kept edits.
            CodeGeneratorFactory.GetPageGenerator(this.sysDir, this.userDir, null).GenerateController(this.page, this.dir);
            this.GenerateWebResource(false);

            string js = File.ReadAllText(script);
            // Line ends are normalized before matching; the edited statement must still be the
            // first line of the approveOrder body.
            Assert.Contains("approveOrder: function (sender) {\n            alert('approved');", js.Replace("\r\n", "\n"));
            Assert.Contains("openOrder: function (grid, rowIndex) {", js);
            // The partial file at index 0 is not overwritten, so it still ends with the appended
            // comment.
            Assert.EndsWith("// hand-written", File.ReadAllText(controllers[0]));
        }

        [Fact]
        public void ResourcesFollowTheLanguagesGivenToTheGenerator()
        {
            string[] files = this.GenerateWebResource(false, "en-US");

            string resources = Path.Combine(this.pageDir, "App_LocalResources");
            // App_LocalResources must hold exactly the en-US file and the neutral file. The names
            // are sorted because Directory.GetFiles gives no fixed order.
            Assert.Equal(new[] { "OrderPage.aspx.en-US.resx", "OrderPage.aspx.resx" }, Directory.GetFiles(resources).Select(Path.GetFileName).OrderBy(f => f));
            string aspx = File.ReadAllText(Path.Combine(this.pageDir, "OrderPage.aspx"));
            Assert.Equal("Order number", ReadResx(Path.Combine(resources, "OrderPage.aspx.resx"))[ResourceKey(aspx, "colOrderNo") + ".Header"]);
            // GetGeneratedClientFiles lists output paths for the same settings. Every listed path
            // must appear among the files the real run returned; this checks a subset, not
            // equality.
            string[] listed = CodeGeneratorFactory.GetPageGenerator(this.sysDir, this.userDir, new[] { "en-US" }).GetGeneratedClientFiles(this.page, this.dir, false);
            Assert.Empty(listed.Except(files));
        }

        [Fact]
        public void SeparatePagePutsTheViewsIntoTheJsxAndDropsTheOldResources()
        {
            // A first, non-separate run leaves .aspx resources behind. The separate run that
            // follows must remove them through the callback and write .jsx resources instead.
            this.GenerateWebResource(false);

            this.GenerateWebResource(true);

            string aspx = File.ReadAllText(Path.Combine(this.pageDir, "OrderPage.aspx"));
            string jsx = File.ReadAllText(Path.Combine(this.pageDir, "OrderPage.jsx"));
            Assert.Contains("<valrelio:JsxReference ID=\"jsxReference\" runat=\"server\" Path=\"OrderPage.jsx\" />", aspx);
            // The views leave the .aspx entirely; the grid now appears only in the .jsx.
            Assert.DoesNotContain("orderGrid", aspx);
            Assert.Contains("ContentType=\"text/javascript\"", jsx);
            Assert.Contains("<valrelio:GridView ID=\"orderGrid\"", jsx);
            Assert.DoesNotContain("<body>", jsx);
            Assert.Contains(Path.Combine(this.pageDir, "App_LocalResources", "OrderPage.aspx.zh-CN.resx"), this.removed);
            Assert.True(File.Exists(Path.Combine(this.pageDir, "App_LocalResources", "OrderPage.jsx.zh-CN.resx")));
        }

        [Fact]
        public void PreviewReturnsThePageAspx()
        {
            // BuildAspx returns the markup as a string for preview, including the North layout
            // part from the layout template.
            string aspx = PageGeneratorHelper.BuildAspx(this.page, this.sysDir, this.userDir, null);

            Assert.Contains("<valrelio:LayoutPart ID=\"North\" Region=\"North\"", aspx);
            Assert.Contains("<valrelio:GridView ID=\"orderGrid\"", aspx);
            Assert.Contains("CustomIcons=\"['Icons/approve.png']\"", aspx);
        }

        [Fact]
        public void MergeKeepsHandWrittenBodiesAndTheNewFrame()
        {
            // The generated text marks its frame with //<Top> and //<Bottom> blocks and each
            // handler with //[Start] and //[End] lines.
            string generated = "//<Top>\nA = {\n//</Top>\n"
                + "//[Start]\nsave: function (sender) {\n}\n//[End]\n"
                + "//[Start]\nload: function (sender) {\n}\n//[End]\n"
                + "//<Bottom>\n};\n//</Bottom>";
            // The old text has a different frame (Old = {) and only a save handler, with a
            // hand-written body.
            string old = "//<Top>\nOld = {\n//</Top>\n//[Start]\nsave: function (sender) {\n    doSave();\n}\n//[End]\n//<Bottom>\n};\n//</Bottom>";

            // Expected merge: the frame comes from the generated text, the save body from the old
            // text, and load stays as generated. The merged save handler gains a trailing comma
            // because another handler follows it.
            string merged = PageGeneratorUtil.MergeJs(generated, old);

            Assert.StartsWith("//<Top>\nA = {\n//</Top>", merged);
            Assert.Contains("save: function (sender) {\n    doSave();\n},", merged);
            Assert.Contains("load: function (sender) {\n}", merged);
            Assert.EndsWith("//<Bottom>\n};\n//</Bottom>", merged);
            // An empty old text returns the generated text unchanged.
            Assert.Equal(generated, PageGeneratorUtil.MergeJs(generated, string.Empty));
        }
    }
}
