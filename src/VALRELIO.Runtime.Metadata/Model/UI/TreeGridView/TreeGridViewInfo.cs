/*
 * Reuses the grid view model for tree grids, changing only the component type, which the
 * constructor sets to TreeGridView after base initialization.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;

namespace VALRELIO.Runtime.Metadata.Model.UI.TreeGridView
{
    [XStreamAlias("treeGridView")]
    public class TreeGridViewInfo : GridViewInfo, ITreeGridViewInfo
    {
        public TreeGridViewInfo()
            : base()
        {
            Type = ComponentType.TreeGridView;            
        }
    }
}
