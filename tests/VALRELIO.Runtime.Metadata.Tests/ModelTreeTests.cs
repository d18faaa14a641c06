/*
 * Tests that build module trees from a ModelTree.config text over the shared test engine, write
 * them to .tree files, read them back, and query them through two tree managers created by
 * reflection. Each test renders a node list with Render into indented text and compares it with an
 * expected layout such as SalesTree. The expected strings must therefore match Render's two-space
 * indent and "\n" line ends. OwnMetadata limits construction to objects under Test.ModelTree, so
 * other test metadata stays out of the trees. File-based tests work in their own temp folders and
 * delete them at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Config;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree;
using VALRELIO.Runtime.Metadata.ModelTree.InternalTool;
using VALRELIO.Runtime.Metadata.ModelTree.Serializer;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Module trees: built from a ModelTree.config over the engine's metadata, written to and read from .tree files,
    /// and served by the tree managers (documents under metadata/ModelTree, namespace Test.ModelTree).
    /// </summary>
    public class ModelTreeTests
    {
        /// <summary>
        /// Packages whose extData obsolete is true are excluded. So are entities whose extData
        /// internal is true and, inside kept entities, items of the properties list flagged
        /// internal. With includeEmptyPackage false, packages left with nothing are dropped. The
        /// same text is written to disk in the file-based tests, so every path builds the Sales
        /// tree from identical rules.
        /// </summary>
        private const string SalesConfig = @"<root>
  <modelTree id=""Sales"" includeEmptyPackage=""false"">
    <packageSelector filterAction=""Exclude"">
      <extDataFilter key=""obsolete"" value=""true""/>
    </packageSelector>
    <metadataSelector type=""Entity"" filterAction=""Exclude"">
      <compositeFilter><extDataFilter key=""internal"" value=""true""/></compositeFilter>
      <contentSelector objectPath=""properties"" type=""ListItem"" filterAction=""Exclude"">
        <compositeFilter><extDataFilter key=""internal"" value=""true""/></compositeFilter>
      </contentSelector>
    </metadataSelector>
  </modelTree>
</root>";

        /// <summary>
        /// The Test.ModelTree part of the "Sales" tree: the empty and the obsolete packages, the obsolete package's
        /// sub-package and metadata, the internal entity and the internal property are left out.
        /// </summary>
        private const string SalesTree = @"Package Test.ModelTree 模块树
  Package Test.ModelTree.Sales 销售
    Package Test.ModelTree.Sales.Orders
      Entity Test.ModelTree.Sales.Orders.Order
    Entity Test.ModelTree.Sales.Customer 客户
      Condition Test.ModelTree.Sales.Customer.Code 编码
      Condition Test.ModelTree.Sales.Customer.Name
";

        /// <summary>
        /// Metadata filter passed to the tree builder. The trailing dot in the prefix means only
        /// objects beneath Test.ModelTree pass, and the engine's other test metadata is kept out.
        /// </summary>
        private static bool OwnMetadata(IRootMetadataObject metadata, IMetadataEngine engine)
        {
            return metadata.FullName.StartsWith("Test.ModelTree.");
        }

        /// <summary>
        /// Renders depth first. Each node becomes one line of indent, node type and full name, plus
        /// a space and its zh-CN alias when that alias is non-empty. Its children follow with two
        /// more spaces of indent, so a Customer entity under Sales under the root renders at four
        /// spaces.
        /// </summary>
        private static string Render(IEnumerable<IModelTreeNode> nodes, string indent = "")
        {
            var text = new StringBuilder();
            foreach (IModelTreeNode node in nodes)
            {
                // Only the zh-CN alias is read, so a node without a zh-CN value, such as Orders,
                // renders with no trailing alias.
                string alias = node.Alias.GetValue(CultureInfo.GetCultureInfo("zh-CN"));
                text.Append(indent).Append(node.NodeType).Append(' ').Append(node.FullName)
                    .Append(string.IsNullOrEmpty(alias) ? "" : " " + alias).Append('\n');
                // The children's text is appended directly under their parent, which gives
                // pre-order output.
                text.Append(Render(node.Children, indent + "  "));
            }
            return text.ToString();
        }

        /// <summary>
        /// Pre-order search by exact full name. A node is tested before its children, and the first
        /// match in document order is returned; null is returned when nothing in the whole list of
        /// subtrees matches.
        /// </summary>
        private static IModelTreeNode Find(IEnumerable<IModelTreeNode> nodes, string fullName)
        {
            foreach (IModelTreeNode node in nodes)
            {
                IModelTreeNode found = node.FullName == fullName ? node : Find(node.Children, fullName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a GUID-named folder under the system temp path so repeated or parallel runs do
        /// not share files. The callers delete it themselves.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "modeltree-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TreeBuiltFromConfigNestsPackagesAndAppliesTheSelectors()
        {
            // Assert.Single also checks that the config, which declares one modelTree element,
            // yields exactly one tree.
            IModelTree tree = Assert.Single(ModelTreeInternalTool.CreateModelTreeByXmlString(SalesConfig, TestEngine.Engine, OwnMetadata));

            Assert.Equal("Sales", tree.ModelTreeId);
            // Comparing against SalesTree checks the selectors and the nesting together: Orders
            // sits under Sales, and the Order entity under Orders.
            Assert.Equal(SalesTree, Render(tree.Nodes));
        }

        [Fact]
        public void HiddenRootsHideThePackageItsAncestorsAndItsMetadata()
        {
            // hideRoots lists full names separated by a comma and a space. Other.Root matches
            // nothing here, while Test.ModelTree.Sales is hidden.
            string config = @"<root>
  <hideRoots>Other.Root, Test.ModelTree.Sales</hideRoots>
  <modelTree id=""Hidden""><metadataSelector type=""Entity""/></modelTree>
</root>";

            IModelTree tree = Assert.Single(ModelTreeInternalTool.CreateModelTreeByXmlString(config, TestEngine.Engine, OwnMetadata));

            // Expected result: the Test.ModelTree root and Test.ModelTree.Sales are gone, along
            // with the Sales.Customer entity, and Sales.Orders moves up to top level. With no
            // package or metadata filters, Empty, Legacy and Legacy's Archive sub-package stay.
            Assert.Equal(@"Package Test.ModelTree.Empty
Package Test.ModelTree.Legacy
  Package Test.ModelTree.Legacy.Archive
  Entity Test.ModelTree.Legacy.OldCustomer
Package Test.ModelTree.Sales.Orders
  Entity Test.ModelTree.Sales.Orders.Order
", Render(tree.Nodes));
        }

        [Fact]
        public void TreeFilesWrittenFromAnAssemblyReadBackIntoTheSameTree()
        {
            string folder = NewFolder();
            // The generator is pointed at a bin folder that holds only a copy of this test
            // assembly.
            string dllFolder = Directory.CreateDirectory(Path.Combine(folder, "bin")).FullName;
            string testAssembly = typeof(ModelTreeTests).Assembly.Location;
            File.Copy(testAssembly, Path.Combine(dllFolder, Path.GetFileName(testAssembly)));
            string configFile = Path.Combine(folder, "ModelTree.config");
            File.WriteAllText(configFile, SalesConfig);
            string treeFolder = Path.Combine(folder, "TreeFiles");

            // Reads the config from disk and writes the tree files into treeFolder; the check
            // below expects one named after the tree id, Sales.tree.
            ModelTreeInternalTool.GenerateModelTreeFiles(configFile, treeFolder, dllFolder);

            Assert.True(File.Exists(Path.Combine(treeFolder, "Sales.tree")));
            IModelTree tree = Assert.Single(ModelTreeInternalTool.LoadModelTree(treeFolder));
            Assert.Equal("Sales", tree.ModelTreeId);
            // This path applies no OwnMetadata filter, so the loaded tree can hold other nodes.
            // Find picks the Test.ModelTree node, and only its subtree is compared with SalesTree.
            Assert.Equal(SalesTree, Render(new[] { Find(tree.Nodes, "Test.ModelTree") }));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ManagersServeTreeNodesByParentAndLevelFromConfigAndFromTreeFiles()
        {
            // Lays out the config under ModelTree and the serialized trees under
            // ModelTree/TreeFiles, one <id>.tree file per tree, before the managers read from this
            // folder.
            string bizConfig = NewFolder();
            string modelTreeFolder = Directory.CreateDirectory(Path.Combine(bizConfig, "ModelTree")).FullName;
            File.WriteAllText(Path.Combine(modelTreeFolder, "ModelTree.config"), SalesConfig);
            // No metadata filter is given here, so the written files hold every tree built from
            // the full engine.
            foreach (IModelTree built in ModelTreeInternalTool.CreateModelTreeByXmlString(SalesConfig, TestEngine.Engine))
            {
                ModelTreeSerializer.Instance.Serialize(built, Path.Combine(modelTreeFolder, "TreeFiles", built.ModelTreeId + ".tree"));
            }
            // Checks that the metadata serializer's registration exposes a ModelTreeManager.
            Assert.NotNull(MetadataSerializer.Instance.RegisterInformation.ModelTreeManager);

            // BizConfigDirectory is a static setting shared by all tests. The old value is
            // restored in finally, so other tests see it unchanged even after a failure.
            string saved = VALRELIOConfigurationManager.BizConfigDirectory;
            VALRELIOConfigurationManager.BizConfigDirectory = bizConfig;
            try
            {
                foreach (string manager in new[] { "MemeryModelTreeManager", "FileModelTreeManager" })
                {
                    // Both managers are non-public types in the ModelTree.Impl namespace. They are
                    // found by name with throwOnError true and created with nonPublic true, and
                    // each must answer the same queries identically.
                    Type type = typeof(IModelTree).Assembly.GetType("VALRELIO.Runtime.Metadata.ModelTree.Impl." + manager, true);
                    var trees = (IModelTreeManager)Activator.CreateInstance(type, true);

                    // Level 1 under Test.ModelTree.Sales returns only the direct children, Orders
                    // and Customer, with no grandchildren rendered.
                    Assert.Equal("Package Test.ModelTree.Sales.Orders\nEntity Test.ModelTree.Sales.Customer 客户\n",
                        Render(trees.GetTreeNode("Sales", "Test.ModelTree.Sales", 1)));
                    // Level 0 returns the same children with their full subtrees. These are the
                    // SalesTree lines minus the two outer levels and four spaces of indent.
                    Assert.Equal(@"Package Test.ModelTree.Sales.Orders
  Entity Test.ModelTree.Sales.Orders.Order
Entity Test.ModelTree.Sales.Customer 客户
  Condition Test.ModelTree.Sales.Customer.Code 编码
  Condition Test.ModelTree.Sales.Customer.Name
", Render(trees.GetTreeNode("Sales", "Test.ModelTree.Sales", 0)));
                    // A null parent asks for the roots. With level 1 the roots carry children, but
                    // none of those children report HasChildren.
                    IModelTreeNode[] roots = trees.GetTreeNode("Sales", null, 1);
                    Assert.Contains(roots, root => root.HasChildren);
                    Assert.All(roots.SelectMany(root => root.Children), child => Assert.False(child.HasChildren));
                    // An unknown tree id gives an empty result rather than an exception.
                    Assert.Empty(trees.GetTreeNode("NoSuchTree", null));
                }
            }
            finally
            {
                VALRELIOConfigurationManager.BizConfigDirectory = saved;
                Directory.Delete(bizConfig, true);
            }
        }
    }
}
