/*
 * Declares a view whose constructor marks its component type as ToolbarView after the base view is
 * built.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("toolbarView")]
    public class ToolbarViewInfo : BaseView
    {
        public ToolbarViewInfo()
            : base()
        {
            Type = ComponentType.ToolbarView;            
        }
    }
}
