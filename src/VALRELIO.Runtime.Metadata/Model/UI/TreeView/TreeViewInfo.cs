/*
 * Models a data-bound tree view with a node icon mode and a root node text; the constructor tags
 * the component type as TreeView, and both setters raise change events only while notification is
 * on.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;

namespace VALRELIO.Runtime.Metadata.Model.UI.TreeView
{
    /// <summary>
    /// 树形视图
    /// </summary>
    /// 
    [XStreamAlias("treeView")]
    public class TreeViewInfo : DataSouceBindingView,ITreeViewInfo
    {
        public TreeViewInfo()
            : base()
        {
            Type = ComponentType.TreeView;            
        }

        private NodeIconMode nodeIconMode;
        /// <summary>
        /// 节点图标显示方式
        /// </summary>
        public NodeIconMode NodeIconMode
        {
            get { return nodeIconMode; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = nodeIconMode;
                    nodeIconMode = value;
                    OnPropertyChanged("NodeIconMode", old, value);
                }
                else nodeIconMode = value;
            }
        }

        private MultilingualField rootNodeText;
        public MultilingualField RootNodeText
        {
            get
            {
                // A missing field, including one cleared by assigning null, is replaced on the
                // next read by a new field owned by this view under "rootNodeText".
                if (rootNodeText == null)
                {
                    rootNodeText = new MultilingualField(this, "rootNodeText");
                }
                return rootNodeText;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // Reads the backing field, not the getter, so the old value may be null and no
                    // field is created just to report it.
                    var old = rootNodeText;
                    rootNodeText = value;
                    OnPropertyChanged("RootNodeText", old, value);
                }
                else rootNodeText = value;
            }
        }
    }
}
