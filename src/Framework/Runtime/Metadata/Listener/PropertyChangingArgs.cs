/*
 * Extends the property change data with a Cancel flag, the only member outside code can set; both
 * constructors start it as false.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Listener
{
    public class PropertyChangingArgs:PropertyChangedArgs
    {
        public Boolean Cancel { get; set; }

        public PropertyChangingArgs(string propertyName)
            : base(propertyName)
        {
            this.Cancel = false;
        }

        public PropertyChangingArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName, oldValue, newValue)
        {
            this.Cancel = false;
        }
       
    }
}
