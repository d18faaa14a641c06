/*
 * Builds a fixed in-memory model tree with the id sample: a top-level package holds a nested
 * package, which holds one BizForm metadata node. Aliases are set only for the current culture.
 * Only the top package is added to the tree, so the other nodes are reached through its children.
 */
using System.Globalization;

using VALRELIO.Runtime.Metadata.ModelTree;
using VALRELIO.Runtime.Metadata.ModelTree.Impl;

namespace VALRELIO.Studio.Common.Integration
{
    internal class SampleTreeFactory
    {
        public static IModelTree CreateModelTree()
        {
            ModelTreeImpl tree = new ModelTreeImpl("sample");

            ModelTreeNode rootNode = new ModelTreeNode("Package", NodeLevel.Package, "Com.Braletor.Valrelio", "Valrelio");
            rootNode.Alias.SetValue(CultureInfo.CurrentCulture, "GTP项目");

            ModelTreeNode sampleNode = new ModelTreeNode("Package", NodeLevel.Package, "Com.Braletor.Valrelio.Sample", "Sample");
            sampleNode.Alias.SetValue(CultureInfo.CurrentCulture, "GTP下的示例");
            rootNode.AddChild(sampleNode);

            ModelTreeNode bizFormNode = new ModelTreeNode("BizForm", NodeLevel.Metadata, "Com.Braletor.Valrelio.Sample.SampleBizComp", "SampleBizComp");
            bizFormNode.Alias.SetValue(CultureInfo.CurrentCulture, "示例二");
            sampleNode.AddChild(bizFormNode);

            tree.AddNode(rootNode);
            return tree;
        }
    }
}
