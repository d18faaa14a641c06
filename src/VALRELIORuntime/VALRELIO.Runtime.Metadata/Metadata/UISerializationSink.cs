/*
 * Handles inheritance from a single parent page during serialization. Both directions act only
 * when the chain's root object is a Page and its engine implements IMetadataEngine2; otherwise the
 * chain document is left untouched. The parent page is looked up by the name in the page's
 * parentPageName element, and the parent's root node is handed, together with the current root, to
 * a processor from NodeProcessorFactory. On deserialize the parent is cloned, the child is merged
 * into the clone, and the result replaces the document's root, so later sinks work on the full
 * page.
 */
using System;
using System.Xml;
using VALRELIO.Runtime.MetadataEngine.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Common;
using System.Windows.Forms;
using VALRELIO.Runtime.Metadata.Model.InheritedProcessor;
using VALRELIO.Runtime.Metadata.Engine;


namespace VALRELIO.Runtime.Metadata
{
    /// <summary>
    /// UI序列化Sink 单继承 支持
    /// 用来处理Page, CompoundCondition的继承反序列化
    /// 通过在修改_mergedDocument，将合并的document返回到chain中，从而在后续派给其他的Sink处理操作。 如果parent+child是完美的，那么opr也可以直接采用
    /// </summary>
    internal class UISerializationSink : ISerializationSink
    {
        public void Serialize(ISerializationChain chain)
        {
            // 处理页面序列化的继承
            if (chain.RootObjectType == RootObjectType.Page && chain.Engine is IMetadataEngine2)
            {
                XmlDocument oprDocument = chain.Document;

                XmlNode rootNode = oprDocument.DocumentElement;

                // Returns null when the page names no parent, and throws when the engine has no
                // document for the named parent.
                XmlNode parentPageNode = GetMergedParentPageNode(rootNode, chain);

                if (parentPageNode == null || string.IsNullOrEmpty(parentPageNode.InnerText))
                    return;

                //这个的考虑过可以将Page和ConditionItem进行事项，由于效果不理想所以放行这个方案，但还是保留了patch这个接口应用到条件组上。
                IMetadataProcessor processor = NodeProcessorFactory.GetProcessor(parentPageNode);
                // Patching works on rootNode in place, so oprDocument already holds the result
                // when it is written back to the chain.
                processor.PatchMetadata(rootNode, parentPageNode);

                chain.Document = oprDocument;
            }    
        }

        public void Deserialize(ISerializationChain chain)
        {
            if (chain.RootObjectType == RootObjectType.Page && chain.Engine is IMetadataEngine2)
            {
                XmlDocument oprDocument = chain.Document;

                // The path is relative to the document, so it only matches when the root element
                // is named page; without a parent name the document is left as read.
                XmlNode parentPageNameNode = oprDocument.SelectSingleNode("page/parentPageName");

                if (parentPageNameNode == null || string.IsNullOrEmpty(parentPageNameNode.InnerText))
                    return;

                XmlNode rootNode = oprDocument.DocumentElement;

                XmlNode parentNode = GetMergedParentPageNode(rootNode, chain);
                // Cloning keeps the parent document held by the engine from being changed by the
                // merge below.
                XmlNode mergedParentNode = parentNode.Clone();

                // 然后处理Properties和Condition条件组
                IMetadataProcessor propCondProcessor = NodeProcessorFactory.GetProcessor(mergedParentNode);

                propCondProcessor.MergeMetadata(mergedParentNode, rootNode);

                // An XmlDocument may have only one document element, so the old root is removed
                // before the merged one is added; ImportNode is needed because the clone still
                // belongs to the parent's document.
                oprDocument.RemoveChild(oprDocument.DocumentElement);
                oprDocument.AppendChild(oprDocument.ImportNode(mergedParentNode, true));

                chain.Document = oprDocument;
            }
        }

        private XmlNode GetMergedParentPageNode(XmlNode currentPageNode, ISerializationChain chain)
        {
            IMetadataProcessor mergedParentPageProcessor = NodeProcessorFactory.GetProcessor(currentPageNode);

            XmlNode parentPageNameNode = currentPageNode.SelectSingleNode("parentPageName");
            if (parentPageNameNode == null || string.IsNullOrEmpty(parentPageNameNode.InnerText))
                return null;

            string parentPageName = parentPageNameNode.InnerText;

            XmlDocument parentDocument = (chain.Engine as IMetadataEngine2).TryGetObjectDocument(parentPageName);

            if (parentDocument == null)
            {
                // A missing parent stops the whole operation with an exception naming the parent
                // page.
                throw new Exception(string.Format("引擎中未找到元数据[{0}]，请检查工程的引用是否完整", parentPageName));
            }

            XmlNode parentNode = parentDocument.DocumentElement;

            return parentNode;
        }
    }
}
