/*
 * Defines a tab view component whose constructor sets ComponentType.TabView and whose Tabs list is
 * created on first access, owned by this view under the member name "Tabs".
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.TabView
{
    [XStreamAlias("tabView")]
    public class TabViewInfo : BaseView, ITabViewInfo
    {
        private MetadataList<ITabInfo> tabs;

        public TabViewInfo()
            : base()
        {
            Type = ComponentType.TabView;
        }

        public MetadataList<ITabInfo> Tabs
        {
            get 
            {
                if (tabs == null)
                {
                    tabs = new MetadataList<ITabInfo>(this, "Tabs");
                }
                return tabs; 
            }
        }
    }
}
