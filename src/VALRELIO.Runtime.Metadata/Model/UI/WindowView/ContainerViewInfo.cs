/*
 * Models a view that nests other views, holding one layout built in the constructor and a lazily
 * built list of child views.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.WindowView
{
    [XStreamAlias("containerView")]
    public class ContainerViewInfo:BaseView,IContainerViewInfo
    {
        private LayoutInfo layout;
        private MetadataList<IBaseView> views;

        public ContainerViewInfo():base()
        {
            Type = ComponentType.ContainerView;
            layout = new LayoutInfo();
            // Reports the new layout as the Layout value with no previous one; Layout has no
            // setter, so this instance stays the only one.
            OnOwnerAwareFieldChanged(null, layout, "Layout");
        }

        public LayoutInfo Layout
        {
            get { return layout; }
        }

        public MetadataList<IBaseView> Views
        {
            get
            {
                if (views == null)
                {
                    views = new MetadataList<IBaseView>(this, "views");
                }
                return views;
            }
        }
    }
}
