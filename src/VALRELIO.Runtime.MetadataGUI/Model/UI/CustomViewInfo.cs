/*
 * A view whose component type is fixed to CustomView in the constructor and which adds a free-form
 * Content string. Content's setter raises OnPropertyChanged only while NotifyEnabled is true.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("customView")]
    public class CustomViewInfo : BaseView
    {

        private String content;

        public CustomViewInfo()
        {
            // Assigning through the Type setter rather than the field runs the same notification
            // path as any later type change.
            this.Type = ComponentType.CustomView;
        }

        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.content;
                    this.content = value;
                    OnPropertyChanged("Content", oldValue,
                        this.content);
                }
                else
                {
                    this.content = value;
                }
            }
        }
    }
}
