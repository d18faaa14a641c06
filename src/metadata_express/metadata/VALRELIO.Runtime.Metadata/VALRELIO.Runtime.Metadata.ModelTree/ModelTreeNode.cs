/*
 * Represents one node of a model tree, linked to its parent and holding its children. Node type,
 * level type, name and full name decide identity; Equals, GetHashCode and the duplicate check in
 * AddChild all use these four fields. CompareTo orders siblings each time Children is read. Clone
 * copies a node together with chosen parts of its surroundings, which the manager uses to hand out
 * trees without exposing the stored nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.ModelTree
{
    internal class ModelTreeNode : IModelTreeNode, IComparable<ModelTreeNode>
    {
        private const int RootLevel = 1;

        private string _nodeType;
        private NodeLevel _levelType;
        private MultilingualField _alias;
        private string _fullName;
        private string _name;

        private ModelTreeNode _parent;
        private IExtendDataList _extData;
        private List<ModelTreeNode> _children = new List<ModelTreeNode>();


        internal ModelTreeNode(string nodeType, NodeLevel levelType, string fullName, string name)
        {
            this._nodeType = nodeType;
            this._levelType = levelType;
            this._fullName = fullName;
            this._name = name;
            this._alias = new MultilingualField();
            // Each node starts with an empty alias and its own extension data list, and ExtData
            // has no setter, so it is not null for a constructed node.
            _extData = new ExtendDataList(null, string.Empty);
        }

        /// <summary>
        /// 节点类型
        /// </summary>
        public string NodeType
        {
            get { return this._nodeType; }
        }

        /// <summary>
        /// 节点级别
        /// </summary>
        public NodeLevel LevelType
        {
            get { return this._levelType; }
        }

        /// <summary>
        /// 层级：从1开始，表示根节点的级别为1
        /// </summary>
        public int Level
        {
            // Computed on each read by walking up the parent chain, so a root is 1 and its
            // grandchild 3. It depends on Parent being set, which AddChild does not do.
            get
            {
                if (_parent != null)
                {
                    return this._parent.Level + 1;
                }
                return RootLevel;
            }
        }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name
        {
            get { return this._name; }
        }

        /// <summary>
        /// 节点别名
        /// </summary>
        public IMultilingualField Alias
        {
            get { return _alias; }
        }

        /// <summary>
        /// 节点完全名
        /// </summary>
        public string FullName
        {
            get { return this._fullName; }
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public IModelTreeNode Parent
        {
            get { return this._parent; }
            // Only a ModelTreeNode is kept; any other IModelTreeNode implementation is stored as
            // null, which makes this node a root for Level.
            set { this._parent = value as ModelTreeNode; }
        }

        public ModelTreeNode[] Children
        {
            get
            {
                // Sorting the stored list in place on each read keeps the array ordered by level
                // type, then name. The array is a copy, so changing it does not change the node.
                this._children.Sort();
                return this._children.ToArray();
            }
        }

        IModelTreeNode[] IModelTreeNode.Children
        {
            get
            {
                return Children;
            }
        }

        public bool HasChildren
        {
            get
            {
                return this._children.Count > 0;
            }
        }

        /// <summary>
        /// Null and nodes equal to an existing child are ignored, and the child's Parent is left as
        /// it is.
        /// </summary>
        internal void AddChild(ModelTreeNode node)
        {
            if (node != null && !this._children.Contains(node))
            {
                this._children.Add(node);
            }
        }

        internal void RemoveChild(ModelTreeNode node)
        {
            if (node != null)
            {
                this._children.Remove(node);
            }
        }

        internal void Clear()
        {
            this._children.Clear();
        }

        /// <summary>
        /// Copies this node through CloneSelf and can also rebuild parts of the tree around it.
        /// With includeParent, the whole ancestor chain is cloned upward without siblings, and each
        /// parent copy holds only the copy below it. With includeChildren, recursiveLevel limits
        /// depth: a negative value means no limit, a positive one drops by one per level and 0
        /// stops. For example, Clone(false, true, 2) copies children and grandchildren but not
        /// their children.
        /// </summary>
        internal ModelTreeNode Clone(bool includeParent = true, bool includeChildren = false, int recursiveLevel = -1)
        {
            var node = this.CloneSelf();
            if (includeParent && this._parent != null)
            {
                var parentClone = this._parent.Clone(true, false, -1);
                parentClone.AddChild(node);
                node.Parent = parentClone;
            }

            if (includeChildren && recursiveLevel != 0)
            {
                if (recursiveLevel > 0)
                {
                    recursiveLevel--;
                }

                // Child copies are made without parents and then linked to this copy in both
                // directions, so Level works within the cloned subtree.
                foreach (var child in this.Children)
                {
                    var childClone = child.Clone(false, true, recursiveLevel);
                    childClone.Parent = node;
                    node.AddChild(childClone);
                }
            }
            return node;
        }

        /// <summary>
        /// Copies the identity fields, alias and extension data, but neither parent nor children.
        /// </summary>
        private ModelTreeNode CloneSelf()
        {
            ModelTreeNode node = new ModelTreeNode(this.NodeType, this._levelType, this._fullName, this._name);
            if (this._alias != null)
            {
                node.Alias.Assign(this._alias);
            }
            if (this._extData != null)
            {
                node.ExtData.Assign(this._extData);
            }

            return node;
        }

        /// <summary>
        /// Combines the same four fields that Equals compares, so equal nodes get equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 31 * (this._nodeType == null ? 0 : this._nodeType.GetHashCode());
            hash += 31 * this._levelType.GetHashCode();
            hash += 31 * (this._name == null ? 0 : this._name.GetHashCode());
            hash += 31 * (this._fullName == null ? 0 : this._fullName.GetHashCode());
            return hash;
        }

        /// <summary>
        /// Alias, extension data, parent and children take no part, so two nodes with the same
        /// type, level, name and full name count as the same node in lists and sets.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ModelTreeNode))
            {
                return false;
            }
            var node = (ModelTreeNode)obj;
            if (node == null)
            {
                return false;
            }
            return node._levelType == this._levelType &&
                node._nodeType == this._nodeType &&
                node._name == this._name &&
                node._fullName == this._fullName;
        }

        public override string ToString()
        {
            if (this._fullName != null)
            {
                return this._fullName;
            }
            return base.ToString();
        }

        /// <summary>
        /// Orders by the numeric LevelType value first, then by Name with string.CompareTo, which
        /// uses the current culture. A null other sorts before this node.
        /// </summary>
        public int CompareTo(ModelTreeNode other)
        {
            if (other == null)
            {
                return 1;
            }
            if (this.LevelType != other.LevelType)
            {
                return (int)this.LevelType - (int)other.LevelType;//先比较层级
            }

            return this.Name.CompareTo(other.Name);//再比较自身名称
        }

        public IExtendDataList ExtData
        {
            get { return _extData; }
        }
    }
}
