/*
 * Toolbar item component holding an integer Order. When notification is enabled, setting it
 * reports old and new values through OnPropertyChanged; otherwise it only stores the value.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("tbItem")]
    public class ToolbarItemInfo : BaseComponent, IToolbarItemInfo
    {
        int order;

        public int Order
        {
            get { return order; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = Order;
                    order = value;
                    OnPropertyChanged("Order", old, value);
                }
                else order = value;
            }
        }

    }
}
