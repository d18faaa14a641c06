/*
 * Converts model trees to and from XML. The root modelTree element holds the tree id in nodeId,
 * and nested treeNode elements carry name, nodeType, fullName and levelType attributes plus an
 * alias element of per-culture aliasItem entries. Writing walks node children recursively and can
 * target a file, a stream or a string. Reading loads a stream, takes the first top-level modelTree
 * element and rebuilds nodes depth first, linking each child to its parent. Instance has no fields
 * of its own beyond constants.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Impl;

namespace VALRELIO.Runtime.Metadata.ModelTree.Serializer
{
    public class ModelTreeSerializer
    {
        private const String E_ModelTree = "modelTree";
        private const String Attr_NodeId = "nodeId";
        private const String E_TreeNode = "treeNode";
        private const String Attr_Name = "name";
        private const String Attr_FullName = "fullName";
        private const String Attr_LevelType = "levelType";
        private const String Attr_NodeType = "nodeType";
        private const String E_Alias = "alias";
        private const String E_AliasItem = "aliasItem";
        private const String Attr_Key = "key";
        private const String Attr_Value = "value";

        public static readonly ModelTreeSerializer Instance = new ModelTreeSerializer();

        public void Serialize(IModelTree modelTree, String modelTreeFile)
        {
            // Creates the containing folder when needed; FileMode.Create truncates any existing
            // file.
            String folder = Path.GetDirectoryName(modelTreeFile);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            using (FileStream stream = new FileStream(modelTreeFile, FileMode.Create, FileAccess.Write))
            {
                Serialize(modelTree, stream);
            }
        }

        public void Serialize(IModelTree modelTree, Stream modelTreeStream)
        {
            String modelTreeId = modelTree.ModelTreeId;
            XmlDocument document = new XmlDocument();
            // The tree id becomes the root element's nodeId attribute; a null id gives an
            // attribute without usable content.
            XmlAttribute idAttribute = document.CreateAttribute(Attr_NodeId);
            idAttribute.Value = modelTreeId;
            XmlElement rootElement = document.CreateElement(E_ModelTree);
            rootElement.Attributes.Append(idAttribute);
            document.AppendChild(rootElement);
            // Requires the tree's Nodes to be a ModelTreeNode array; other implementations fail at
            // this cast.
            FillDataToElement(rootElement, (ModelTreeNode[])modelTree.Nodes);
            document.Save(modelTreeStream);
        }

        public String Serialize(IModelTree modelTree)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The string form writes into memory first and relies on the stream staying usable
                // after Save so it can be rewound.
                Serialize(modelTree, stream);
                // Rewinds so the reader starts at the first byte; StreamReader defaults to UTF-8
                // and honours a byte order mark.
                stream.Seek(0L, SeekOrigin.Begin);
                StreamReader reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
        }

        private void FillDataToElement(XmlElement parentElement, ModelTreeNode[] childrenNodes)
        {
            XmlDocument document = parentElement.OwnerDocument;
            foreach (ModelTreeNode node in childrenNodes)
            {
                XmlElement nodeElement = document.CreateElement(E_TreeNode);
                AppentAttri(document, nodeElement, Attr_Name, node.Name);
                AppentAttri(document, nodeElement, Attr_NodeType, node.NodeType);
                AppentAttri(document, nodeElement, Attr_FullName, node.FullName);
                // The level is stored as the enum member's name, and CreateTreeNode turns it back
                // with Enum.Parse, so the two must use the same NodeLevel names.
                String levelType = Enum.GetName(typeof(NodeLevel), node.LevelType);
                AppentAttri(document, nodeElement, Attr_LevelType, levelType);
                // An alias element is written for every node, even an empty one, ahead of the
                // child treeNode elements.
                XmlElement aliasElement = CreateAliasElement(node.Alias, document);
                nodeElement.AppendChild(aliasElement);
                parentElement.AppendChild(nodeElement);
                // Recurses per level, so nesting in the XML mirrors the node hierarchy and depth
                // equals tree depth.
                FillDataToElement(nodeElement, node.Children);
            }
        }

        private XmlElement CreateAliasElement(IMultilingualField alias, XmlDocument doc)
        {
            XmlElement aliasElement = doc.CreateElement(E_Alias);
            foreach (KeyValuePair<CultureInfo, String> item in (IEnumerable<KeyValuePair<CultureInfo, String>>)alias)
            {
                String value = item.Value;
                // Cultures whose text is null are skipped and are absent after reading back.
                if (value != null)
                {
                    CultureInfo culture = item.Key;
                    XmlElement itemElement = doc.CreateElement(E_AliasItem);
                    // The culture's ToString result, its name, is written as the key that
                    // GetCultureInfo accepts on reading.
                    AppentAttri(doc, itemElement, Attr_Key, culture.ToString());
                    AppentAttri(doc, itemElement, Attr_Value, value.ToString());
                    aliasElement.AppendChild(itemElement);
                }
            }
            return aliasElement;
        }

        private void AppentAttri(XmlDocument doc, XmlElement element, String attrName, String attrValue)
        {
            XmlAttribute attribute = doc.CreateAttribute(attrName);
            attribute.Value = attrValue;
            element.Attributes.Append(attribute);
        }

        public IModelTree DeserializeFromFile(String modelTreeFile)
        {
            try
            {
                // Any failure, from opening the file or from parsing, is rethrown as
                // ArgumentException naming the file, with the original as inner exception.
                using (FileStream stream = new FileStream(modelTreeFile, FileMode.Open, FileAccess.Read))
                {
                    return Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                String message = String.Format("Could not parse the modelTreeFile:\"{0}\".", modelTreeFile);
                throw new ArgumentException(message, ex);
            }
        }

        public IModelTree DeserializeFromXmlStr(String xmlString)
        {
            // The text is encoded as UTF-8 bytes and loaded from memory through the same
            // Deserialize path.
            byte[] bytes = Encoding.UTF8.GetBytes(xmlString);
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return Deserialize(stream);
            }
        }

        public IModelTree Deserialize(Stream modeltreeStream)
        {
            XmlDocument document = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities.
            document.XmlResolver = null;
            document.Load(modeltreeStream);
            if (!document.HasChildNodes)
            {
                throw new ArgumentException("Could not parse the modelTree!");
            }
            // Only top-level nodes are checked: declarations and comments are passed over and the
            // first modelTree element is used; if there is none, the exception below is thrown.
            foreach (XmlNode node in document.ChildNodes)
            {
                if (node is XmlElement && node.Name == E_ModelTree)
                {
                    XmlElement treeElement = (XmlElement)node;
                    // A missing nodeId gives a null id, because AttrValue returns null for absent
                    // attributes.
                    String modelTreeId = AttrValue(treeElement, Attr_NodeId);
                    ModelTreeImpl modelTree = new ModelTreeImpl(modelTreeId);
                    FillNodes(treeElement, modelTree);
                    return modelTree;
                }
            }
            throw new ArgumentException("Could not parse modelTreeFile!");
        }

        /// <summary>
        /// Adds top-level treeNode elements as roots; alias and other elements yield null from
        /// CreateTreeNode and are skipped.
        /// </summary>
        private void FillNodes(XmlElement xmlElement, ModelTreeImpl modelTree)
        {
            foreach (XmlNode childNode in xmlElement.ChildNodes)
            {
                ModelTreeNode treeNode = CreateTreeNode(childNode);
                if (treeNode != null)
                {
                    modelTree.AddNode(treeNode);
                    // The cast holds because CreateTreeNode returns a node only for XmlElement
                    // input.
                    FillChildren((XmlElement)childNode, treeNode);
                }
            }
        }

        private void FillChildren(XmlElement xmlElement, ModelTreeNode parentNode)
        {
            foreach (XmlNode childNode in xmlElement.ChildNodes)
            {
                ModelTreeNode treeNode = CreateTreeNode(childNode);
                if (treeNode != null)
                {
                    // Parent is set before AddChild so the link exists in both directions.
                    treeNode.Parent = parentNode;
                    parentNode.AddChild(treeNode);
                    FillChildren((XmlElement)childNode, treeNode);
                }
            }
        }

        private ModelTreeNode CreateTreeNode(XmlNode node)
        {
            if (!(node is XmlElement))
            {
                return null;
            }
            XmlElement element = (XmlElement)node;
            if (element.Name != E_TreeNode)
            {
                return null;
            }
            String fullName = AttrValue(element, Attr_FullName);
            String name = AttrValue(element, Attr_Name);
            String levelTypeText = AttrValue(element, Attr_LevelType);
            // Enum.Parse throws if levelType is missing or not a member name; when called through
            // DeserializeFromFile that error surfaces as ArgumentException.
            NodeLevel levelType = (NodeLevel)Enum.Parse(typeof(NodeLevel), levelTypeText);
            String nodeType = AttrValue(element, Attr_NodeType);
            ModelTreeNode treeNode = new ModelTreeNode(nodeType, levelType, fullName, name);
            // The indexer returns the first child element named alias, or null; its entries are
            // copied into the node's own Alias through Assign.
            XmlElement aliasElement = element[E_Alias];
            if (aliasElement != null)
            {
                MultilingualField alias = CreateAlias(aliasElement);
                treeNode.Alias.Assign(alias);
            }
            return treeNode;
        }

        private MultilingualField CreateAlias(XmlElement aliasElement)
        {
            MultilingualField alias = new MultilingualField();
            foreach (XmlNode childNode in aliasElement.ChildNodes)
            {
                if (childNode is XmlElement)
                {
                    XmlElement itemElement = (XmlElement)childNode;
                    if (itemElement.Name == E_AliasItem)
                    {
                        String key = AttrValue(itemElement, Attr_Key);
                        // Items without a key are ignored, while an unrecognized culture name
                        // makes GetCultureInfo throw.
                        if (!String.IsNullOrEmpty(key))
                        {
                            CultureInfo culture = CultureInfo.GetCultureInfo(key);
                            if (culture != null)
                            {
                                String value = AttrValue(itemElement, Attr_Value);
                                // A missing value attribute stores null for that culture.
                                alias.SetValue(culture, value);
                            }
                        }
                    }
                }
            }
            return alias;
        }

        private String AttrValue(XmlElement xmlElement, String attrName)
        {
            // Returning null rather than an empty string lets callers tell a missing attribute
            // from an empty one.
            if (!xmlElement.HasAttribute(attrName))
            {
                return null;
            }
            XmlAttribute attribute = xmlElement.Attributes[attrName];
            return attribute.Value;
        }
    }
}
