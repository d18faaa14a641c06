/*
 * Chooses node icons by branch or leaf, or by node type.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI.TreeView
{
    public enum NodeIconMode
    {
        BranchLeaf, NodeType
    }
}
