/*
 * Describes one page state: whether it is the default state, whether it makes the page read-only,
 * a handler name, a business-state string, and a lazily created list of per-component state items.
 * Each scalar setter captures the old value, stores the new one, and raises OnPropertyChanged only
 * while NotifyEnabled is true.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("state")]
    public  class StateInfo : AbstractMetadataObject, IStateInfo
    {
        /// <summary>
        /// Backing field for Default; it starts as false, so a new state is not the default one.
        /// </summary>
        private bool  default_v;
        private NoKeyNotifierList<IStateItemInfo> items;
        private string handler;
        private bool pageReadOnly;
        private string bizState;
        public StateInfo() { }

        public bool PageReadOnly
        {
            get { return pageReadOnly; }
            set {

                if (NotifyEnabled)
                {
                    bool oldVal = this.pageReadOnly;
                    this.pageReadOnly = value;
                    OnPropertyChanged("PageReadOnly", oldVal, value);
                }
                else {

                    this.pageReadOnly = value;
                }
            }
        }

        /// <summary>
        /// This class does not look at other states, so several states on one page may all carry
        /// true.
        /// </summary>
        public bool Default
        {
            get { return this.default_v; }
            set {
                if (NotifyEnabled)
                {
                    bool oldVal = Default;
                    this.default_v = value;
                    OnPropertyChanged("Default", oldVal, value);
                }
                else
                {
                    this.default_v = value;
                }
            }
        }
        public NoKeyNotifierList<IStateItemInfo> Items
        {
            get {

                // The list is built on first read with this state as owner under the name "Items",
                // so the getter never returns null; there is no setter.
                if (items == null) {

                    items = new NoKeyNotifierList<IStateItemInfo>(this, "Items");
                }
                return items;
            }
        }

        public string Handler
        {
            get { return handler; }
            set {
                if (NotifyEnabled)
                {
                    string oldValue = this.Handler;
                    this.handler = value;

                    OnPropertyChanged("Handler", oldValue, value);
                }
                else {
                    this.handler = value;
                }
            }
        }


        public string BizState
        {
            get { return bizState; }
            set {
                if (NotifyEnabled)
                {
                    string oldValue = this.BizState;
                    this.bizState = value;
                    OnPropertyChanged("BizState", oldValue, value);
                }
                else {

                    this.bizState = value;
                }
            }
        }
    }
}
