/*
 * Provides the flat, element-by-element merge and patch of two XML metadata nodes. Merging copies
 * node2's direct children into node1: same-named children get node2's text, and absent ones are
 * imported and appended. Patching does the reverse, deleting node1 children whose text equals
 * node2's. Both skip children whose names are keys of excludeNodes, leaving them to subclasses
 * such as NodeProcessor.
 */
using System.Collections.Generic;
using System.Xml;

namespace VALRELIO.Runtime.Metadata.Model.InheritedProcessor
{
    public class MetadataProcessor : IMetadataProcessor
    {
        /// <summary>
        /// Keyed by child element name; while empty, every child goes through the plain text
        /// comparison.
        /// </summary>
        protected IDictionary<string, ExcludeNode> excludeNodes = new Dictionary<string, ExcludeNode>();

        public virtual void MergeMetadata(XmlNode node1, XmlNode node2)
        {
            foreach (XmlNode _node1 in node1.ChildNodes)
            {
                // Only the first isAbstracted child is removed, and the break stops the
                // enumeration right after the collection is changed.
                if (_node1.Name == "isAbstracted")
                {
                    node1.RemoveChild(_node1);
                    break;
                }
            }

            //minus eles nodes
            List<XmlNode> eles = new List<XmlNode>();
            XmlNodeList childNodes = node2.ChildNodes;
            XmlNode newMetadata = null;
            for (int i = 0; i < childNodes.Count; i++)
            {
                if (excludeNodes != null && excludeNodes.ContainsKey(childNodes[i].Name))
                    continue;

                // Only the first same-named child of node1 is matched, and setting InnerText
                // replaces any nested markup of that child with node2's text.
                newMetadata = node1.SelectSingleNode(childNodes[i].Name);
                if (newMetadata != null)
                {
                    newMetadata.InnerText = childNodes[i].InnerText;
                }
                else
                {
                    eles.Add(childNodes[i]);
                }
            }

            foreach (XmlNode node in eles)
            {
                // ImportNode makes a deep copy owned by node1's document, which AppendChild
                // requires when node2 belongs to another XmlDocument.
                node1.AppendChild(node1.OwnerDocument.ImportNode(node, true));
            }

        }

        public virtual void PatchMetadata(XmlNode node1, XmlNode node2)
        {
            List<XmlNode> toBeDelete = new List<XmlNode>();
            XmlNodeList childNodes = node1.ChildNodes;
            XmlNode child = null;

            foreach (XmlNode node in childNodes)
            {
                if (excludeNodes != null && excludeNodes.ContainsKey(node.Name))
                    continue;

                // These identifying children are always kept so the patched node can still be
                // matched, and isAbstracted is never deleted either.
                if (node.Name == "name" || node.Name == "parentPageName"
                    || node.Name == "sysVersion" || node.Name == "namespace")
                {
                    continue;
                }
                child = node2.SelectSingleNode(node.Name);
                if (child != null && node.InnerText == child.InnerText && node.Name != "isAbstracted")
                {
                    toBeDelete.Add(node);
                }
            }

            foreach (XmlNode node in toBeDelete)
            {
                node1.RemoveChild(node);
            }
        }
    }
}
