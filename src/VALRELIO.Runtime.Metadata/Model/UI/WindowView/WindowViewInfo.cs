/*
 * Models a window view: the constructor sets the component type to WindowView, and ViewName is a
 * notifying string property.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.WindowView
{
    /// <summary>
    /// 窗口视图
    /// </summary>
    [XStreamAlias("windowView")]
    public class WindowViewInfo:BaseView,IWindowViewInfo
    {
        public WindowViewInfo()
            : base()
        {
            Type = ComponentType.WindowView;            
        }

        /// <summary>
        /// Starts empty rather than null; the setter still raises a change event on every write
        /// while notification is on.
        /// </summary>
        private string viewName="";
        public string ViewName
        {
            get { return viewName; }
            set 
            {
                if (NotifyEnabled)
                {
                    var old = viewName;
                    viewName = value;
                    OnPropertyChanged("ViewName", old, value);
                }
                else viewName = value;
            }
        }
    }
}
