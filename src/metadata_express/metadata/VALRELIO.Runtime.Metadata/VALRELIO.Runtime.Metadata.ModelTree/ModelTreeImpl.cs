/*
 * Holds the top-level nodes of one model tree under its id. AddNode ignores a node equal to one
 * already held, comparing type, level, name and full name. Reading Nodes sorts the stored list in
 * place by level type, then name, before returning a copy. A tree made with the parameterless
 * constructor keeps a null id, and ModelTreeManager.AddTree skips such trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALRELIO.Runtime.Metadata.ModelTree.Impl
{
    internal class ModelTreeImpl : IModelTree
    {
        private List<ModelTreeNode> _nodes = new List<ModelTreeNode>();

        public ModelTreeImpl()
        {
        }

        public ModelTreeImpl(string treeId)
        {
            this.ModelTreeId =  treeId;
        }

        public string ModelTreeId { get; private set; }

        internal void AddNode(ModelTreeNode node)
        {
            if (!_nodes.Contains(node))
            {
                _nodes.Add(node);
            }
        }

        internal void RemoveNode(ModelTreeNode node)
        {
            _nodes.Remove(node);//不发生异常
        }

        internal void Clear()
        {
            this._nodes.Clear();
        }
        public ModelTreeNode[] Nodes
        {
            get
            {
                this._nodes.Sort();
               return this._nodes.ToArray();
            }
        }
         IModelTreeNode[] IModelTree.Nodes
        {
            get
            {
                return Nodes;
            }
        }
    }
}
