/*
 * A data-bound tree view with multilingual root node text and an icon mode.
 */
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;

namespace VALRELIO.Runtime.Metadata.Model.UI.TreeView
{
    public interface ITreeViewInfo : IBaseView,IDataSourceBinding
    {
        NodeIconMode NodeIconMode { get; set; }
        MultilingualField RootNodeText { get; set; }
    }
}
