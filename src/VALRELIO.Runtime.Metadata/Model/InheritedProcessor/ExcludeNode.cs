/*
 * Describes how one named child element is handled when XML metadata is merged and patched. It
 * holds the element's key kind, or CUSTOM with the name of a key child, whether a matched element
 * is replaced wholesale, and an inherited flag. Its values are fixed at construction and can only
 * be read.
 */
namespace VALRELIO.Runtime.Metadata.Model.InheritedProcessor
{
    public class ExcludeNode
    {
        private NodeType nodeType;
        private bool isCover;
        private bool isInherited;
        private string customNodeKey = string.Empty;

        public ExcludeNode(NodeType nodeType,bool isCover,bool isInherited)
        {
            this.nodeType = nodeType;
            this.isCover = isCover;
            this.isInherited = isInherited;           
        }

        /// <summary>
        /// Always sets the type to CUSTOM; customNodeKey names the child element whose text
        /// identifies matching elements.
        /// </summary>
        public ExcludeNode(string customNodeKey, bool isCover, bool isInherited)
        {
            this.nodeType = NodeType.CUSTOM;
            this.isCover = isCover;
            this.isInherited = isInherited;
            this.customNodeKey = customNodeKey;
        }

        public NodeType NodeType
        {
            get { return nodeType; }
        }

        public bool IsCover
        {
            get { return isCover; }
        }

        public bool IsInherited
        {
            get { return isInherited; }
        }

        public string CustomNodeKey
        {
            get { return customNodeKey; }
        }

    }

}
