/*
 * Has the same shape as the list change data, but identifies the changed entry by its key instead
 * of an index; action, key, old and new values are fixed at construction.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Listener
{
    public class MapChangedEventArgs : EventArgs
    {
        public ActionType ActionType { get; private set; }
        public Object Key { get; private set; }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        public MapChangedEventArgs(ActionType actionType, object key, object oldValue, object newValue)
        {
            this.ActionType = actionType;
            this.Key = key;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }
}
