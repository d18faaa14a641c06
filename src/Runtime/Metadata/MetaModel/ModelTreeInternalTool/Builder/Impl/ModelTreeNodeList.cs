/*
 * Keeps model tree nodes in insertion order and indexes them by a key made of full name and node
 * type, so two nodes may share a full name if their types differ. The key class supplies the value
 * equality that the collection's lookup relies on. KeyedCollection rejects a second node with an
 * equal key with an ArgumentException.
 */
using System.Collections.ObjectModel;

namespace VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl
{
    /// <summary>
    /// ModelTreeNode 列表
    /// </summary>
    class ModelTreeNodeList : KeyedCollection<ModelTreeNodeKey, ModelTreeNode>
    {
        protected override ModelTreeNodeKey GetKeyForItem(ModelTreeNode item)
        {
            // The key is derived from the node itself, so a node's FullName and NodeType should
            // not change while the node is stored.
            return GetKey(item.FullName, item.NodeType);
        }

        public ModelTreeNode[] ToArray()
        {
            // Copies the nodes in insertion order into a fresh array, so changes to the array do
            // not affect the list.
            var result = new ModelTreeNode[this.Count];
            this.CopyTo(result, 0);
            return result;
        }

        public ModelTreeNodeKey GetKey(string nodeFullName, string nodeType)
        {
            return new ModelTreeNodeKey(nodeFullName, nodeType);
        }
    }

    class ModelTreeNodeKey
    {
        public ModelTreeNodeKey(string fullName, string nodeType)
        {
            this.FullName = fullName;
            this.NodeType = nodeType;
        }

        public string FullName { get; private set; }

        public string NodeType { get; private set; }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is ModelTreeNodeKey)
            {
                ModelTreeNodeKey temp = (ModelTreeNodeKey) obj;
                // Both parts use ordinal, case-sensitive string equality, and two null full names
                // count as equal.
                return temp.FullName == this.FullName && temp.NodeType == this.NodeType;
            }
            return false;
        }
        public override int GetHashCode()
        {
            int result = 1;
            // The parts combine as 31 * (31 + hash(FullName)) + hash(NodeType), and a null part
            // hashes to 0. With both parts null the result is 31 * 31 = 961.
            result = 31 * result + (this.FullName == null ? 0 : this.FullName.GetHashCode());
            result = 31 * result + (this.NodeType == null ? 0 : this.NodeType.GetHashCode());
            return result;
        }

        public static bool operator ==(ModelTreeNodeKey a, ModelTreeNodeKey b)
        {
            if (!ReferenceEquals(a, null))
            {
                return a.Equals(b);
            }
            // With a null left side the result is true only when the right side is also null,
            // because Equals returns false for a null argument.
            return ReferenceEquals(b, null) || b.Equals(a);
        }

        public static bool operator !=(ModelTreeNodeKey a, ModelTreeNodeKey b)
        {
            return !(a == b);
        }
    }
}
