/*
 * Pairs a tree node type with an icon as two string properties, serialized under "nodeIconItem".
 * When notification is enabled, each setter keeps the previous value and passes old and new to
 * OnPropertyChanged; with notification off, it only assigns.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.TreeView
{
    [XStreamAlias("nodeIconItem")]
    public class NodeIconItem:AbstractMetadataObject
    {
        private string nodeType;

        public string NodeType
        {
            get { return nodeType; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = nodeType;
                    nodeType = value;
                    OnPropertyChanged("NodeType", old, value);
                }
                else nodeType = value;
            }
        }
        
        private string nodeIcon;

        /// <summary>
        /// No equality check is made, so assigning the current icon still calls OnPropertyChanged.
        /// </summary>
        public string NodeIcon
        {
            get { return nodeIcon; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = nodeIcon;
                    nodeIcon = value;
                    OnPropertyChanged("NodeIcon", old, value);
                }
                else nodeIcon = value;
            }
        }
    }
}
