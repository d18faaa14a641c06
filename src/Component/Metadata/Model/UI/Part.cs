/*
 * Describes a layout-part component: the constructor marks it as ComponentType.LayoutPart, and its
 * list of view names is created on first access, owned by this part under the member name
 * "ViewNames".
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("part")]
    public class PartInfo:BaseComponent
    {
        public PartInfo()
        {
            Type = ComponentType.LayoutPart;
        }
        private NoKeyNotifierList<string> viewNames;
        public NoKeyNotifierList<string> ViewNames
        {
            get
            {
                if (viewNames == null)
                {
                    viewNames = new NoKeyNotifierList<string>(this, "ViewNames");
                }
                return viewNames;
            }
        }
    }
}
