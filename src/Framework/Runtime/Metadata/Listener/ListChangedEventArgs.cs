/*
 * Carries the details of one list change to event handlers: the action, the affected index, and
 * the values before and after the change, all fixed in the constructor.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Listener
{

    public class ListChangedEventArgs : EventArgs
    {
        public ActionType ActionType { get; private set; }
        public int Index { get; private set; }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        public ListChangedEventArgs(ActionType actionType, int index, object oldValue, object newValue)
        {
            this.ActionType = actionType;
            this.Index = index;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }
}
