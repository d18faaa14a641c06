/*
 * Extends the flat merge and patch to the elements listed in excludeNodes. Each such element is
 * matched between the two nodes by a key and handled recursively through a processor from
 * NodeProcessorFactory. Merging first runs the base text merge. It then flags node1 and its keyed
 * elements as inherited by setting their existing isInherited child to true, and imports keyed
 * elements that exist only in node2. Patching first runs the base text patch, then removes keyed
 * elements whose markup equals node2's, ignoring isInherited flags, and patches the rest
 * recursively. Both interfaces lead to the same two routines.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VALRELIO.Runtime.Metadata.Model.InheritedProcessor
{
    public class NodeProcessor : MetadataProcessor, INodeProcessor
    {     
        public NodeProcessor()
            : base()
        { 
        }

        /// <summary>
        /// The given dictionary is stored by reference, not copied, so later changes made to it
        /// affect this processor.
        /// </summary>
        public NodeProcessor(Dictionary<string, ExcludeNode> excludeNodes)
        {
            this.excludeNodes = excludeNodes;
        }

        #region INodeProcessor 成员
        public void MergeNode(XmlNode node1, XmlNode node2)
        {
            NodeMerging(node1, node2);
        }

        public void PatchNode(XmlNode node1, XmlNode node2)
        {
            NodePatching(node1, node2);
        }
        #endregion

        #region IMetadataProcessor 成员

        public override void MergeMetadata(XmlNode node1, XmlNode node2)
        {
            NodeMerging(node1, node2);
        }

        public override void PatchMetadata(XmlNode node1, XmlNode node2)
        {
            NodePatching(node1, node2);
        }

        #endregion
        
        /// <summary>
        /// Example of the key built below: a LISTATTRIBE element column whose name child is Amount
        /// is looked up in node2 as column[name='Amount']. A CUSTOM element uses its CustomNodeKey
        /// child instead, and any other type matches the first element with the same name.
        /// </summary>
        private void NodeMerging(XmlNode node1, XmlNode node2)
        {
            XmlNode childNode = null;
            base.MergeMetadata(node1, node2);

            setIsInherited(node1);
            foreach (XmlNode node in node1.ChildNodes)
            {
                if (excludeNodes.ContainsKey(node.Name))
                { 
                    ExcludeNode _eNode = excludeNodes[node.Name];
                    string selectNode = node.Name;
                    if (_eNode.NodeType == NodeType.LISTATTRIBE)
                    {
                        selectNode = node.Name + "[name='" + node.SelectSingleNode("name").InnerText + "']";
                    }
                    else if (_eNode.NodeType == NodeType.CUSTOM)
                    {
                        selectNode = node.Name + "[" + _eNode.CustomNodeKey + "='" + node.SelectSingleNode(_eNode.CustomNodeKey).InnerText + "']";
                    }

                    childNode = node2.SelectSingleNode(selectNode);
                    if (childNode != null)
                    {
                        // A non-cover element is merged field by field and recursively; a cover
                        // element takes node2's inner XML wholesale, so its own children are
                        // discarded.
                        if (!_eNode.IsCover)
                        {
                            setIsInherited(node);
                            IMetadataProcessor metaProcessor = NodeProcessorFactory.GetProcessor(node);
                            metaProcessor.MergeMetadata(node, childNode);
                        }
                        else
                        {
                            node.InnerXml = childNode.InnerXml;
                        }
                    }
                    else{
                        // An element with no counterpart in node2 is kept, and its whole subtree
                        // is flagged inherited.
                        EnumChildNodes(node);
                    }
                }
            }

            // Keyed elements present only in node2 are appended to node1, except those already
            // flagged isInherited=true there, which are dropped.
            foreach (XmlNode node in node2.ChildNodes)
            {
                if (excludeNodes.ContainsKey(node.Name))
                {
                    ExcludeNode _eNode = excludeNodes[node.Name];
                    string selectNode = node.Name;
                    if (_eNode.NodeType == NodeType.LISTATTRIBE)
                    {
                        selectNode = node.Name + "[name='" + node.SelectSingleNode("name").InnerText + "']";
                    }
                    else if (_eNode.NodeType == NodeType.CUSTOM)
                    {
                        selectNode = node.Name + "[" + _eNode.CustomNodeKey + "='" + node.SelectSingleNode(_eNode.CustomNodeKey).InnerText + "']";
                    }

                    childNode = node1.SelectSingleNode(selectNode);
                    if (childNode == null)
                    {
                        XmlNode isInheritedNode = node.SelectSingleNode("isInherited");
                        if (isInheritedNode == null || isInheritedNode.InnerText != "true")
                            node1.AppendChild(node1.OwnerDocument.ImportNode(node, true));
                    }
                }
            }

        }

        public void NodePatching(XmlNode node1, XmlNode node2)
        {
            XmlNode childNode = null;
            List<XmlNode> eles = new List<XmlNode>();

            base.PatchMetadata(node1, node2);

            foreach (XmlNode node in node1.ChildNodes)
            {
                if (excludeNodes.ContainsKey(node.Name))
                {
                    ExcludeNode _eNode = excludeNodes[node.Name];
                    string selectNode = node.Name;
                    if (_eNode.NodeType == NodeType.LISTATTRIBE)
                    {
                        selectNode = node.Name + "[name='" + node.SelectSingleNode("name").InnerText + "']";
                    }
                    else if (_eNode.NodeType == NodeType.CUSTOM)
                    {
                        selectNode = node.Name + "[" + _eNode.CustomNodeKey + "='" + node.SelectSingleNode(_eNode.CustomNodeKey).InnerText + "']";
                    }

                    childNode = node2.SelectSingleNode(selectNode);
                    if (childNode != null)
                    {
                        // Equal markup after ReplaceInherited means the element adds nothing over
                        // node2, so it is queued for removal. Removal waits until after the loop
                        // because deleting from ChildNodes during the foreach would disturb the
                        // enumeration.
                        if (ReplaceInherited(childNode) == ReplaceInherited(node))
                        {
                            eles.Add(node);
                        }
                        else
                        {
                            //New Records
                            if (!_eNode.IsCover)
                            {

                                string keyValue = string.Empty;
                                // for custom node which have a node such as the name property ...
                                // cannot be delete because the name be repeated :-(
                                if (_eNode.NodeType == NodeType.CUSTOM)
                                {
                                    keyValue = node.SelectSingleNode(_eNode.CustomNodeKey).InnerText;
                                    // The '@' prefix makes the key child's text differ from
                                    // childNode's, so the nested base text patch keeps it.
                                    // LISTATTRIBE needs no such step because base.PatchMetadata
                                    // never removes name.
                                    node.SelectSingleNode(_eNode.CustomNodeKey).InnerText = "@" + keyValue;
                                }

                                IMetadataProcessor metaProcessor = NodeProcessorFactory.GetProcessor(node);
                                metaProcessor.PatchMetadata(node, childNode);

                                if (_eNode.NodeType == NodeType.CUSTOM)
                                {
                                    node.SelectSingleNode(_eNode.CustomNodeKey).InnerText = keyValue;
                                }
                            }
                        }
                    }
                }
            }
            foreach (XmlNode node in eles)
            {
                node1.RemoveChild(node);
            }
        }

        /// <summary>
        /// Sets isInherited to true on node and on every descendant element that has its own
        /// isInherited child.
        /// </summary>
        private void EnumChildNodes(XmlNode node)
        {
            setIsInherited(node);
            foreach (XmlNode childnode in node.ChildNodes)
            {
                setIsInherited(childnode);
                if (childnode.HasChildNodes)
                {
                    EnumChildNodes(childnode);
                }
            }
        }

        /// <summary>
        /// Only an existing isInherited child is changed; a node without one is left as is.
        /// </summary>
        private void setIsInherited(XmlNode node)
        {
            XmlNode isInherited = node.SelectSingleNode("isInherited");
            if (isInherited != null)
            {
                isInherited.InnerText = "true";
            }
        }

        /// <summary>
        /// Builds a comparison string for NodePatching. It removes isInherited elements with either
        /// value and turns the empty form &lt;value&gt;&lt;/value&gt; into &lt;value /&gt;, so two
        /// elements that differ only in these ways compare equal.
        /// </summary>
        private string ReplaceInherited(XmlNode node)
        {
            string metadataString = node.InnerXml;

            metadataString = metadataString.Replace("<isInherited>true</isInherited>", "");
            metadataString = metadataString.Replace("<isInherited>false</isInherited>", "");
            metadataString = metadataString.Replace("></value>", " />");
            return metadataString;
        }           
    }
}
