/*
 * Event data naming a changed property, with its old and new values; everything is set by a
 * constructor and read-only afterwards.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Listener
{
    public class PropertyChangedArgs:EventArgs
    {
        public object OldValue { get;  private  set; }
        public object NewValue { get;  private set; }

        public string PropertyName { get; private set; }

        /// <summary>
        /// Leaves OldValue and NewValue null, for when only the property name is reported.
        /// </summary>
        public PropertyChangedArgs(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public PropertyChangedArgs(string propertyName, object oldValue, object newValue)
        {
            this.PropertyName = propertyName;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }
}
