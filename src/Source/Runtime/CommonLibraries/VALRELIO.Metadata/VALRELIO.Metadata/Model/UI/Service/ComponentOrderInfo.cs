/*
 * Describes one ordering entry of a query plan: its position among the entries, the path it
 * applies to, a culture key, and a descending flag. The fields have no initializers, so a fresh
 * entry has Order 0, null Path and CultureKey, and IsDesc false. Each setter reports the old and
 * new values through OnPropertyChanged only while NotifyEnabled is true.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("compOrder")]
    public class ComponentOrderInfo : AbstractMetadataObject, IComponentOrderInfo
    {
        private int order;
        private string path;
        private string cultureKey;
        private bool isDesc;
        public ComponentOrderInfo()
        {
        }

        /// <summary>
        /// Order is a plain integer; nothing here checks that it is unique within a plan or
        /// renumbers other entries when it changes.
        /// </summary>
        public int Order
        {
            get { return order; }
            set
            {
                if (NotifyEnabled)
                {
                    int oldVal = this.order;
                    this.order = value;
                    OnPropertyChanged("Order", oldVal, value);
                }
                else
                {
                    this.order = value;
                }
            }
        }

        public string Path
        {
            get { return path; }
            set
            {
                if (NotifyEnabled)
                {
                    string oldValue = this.path;
                    this.path = value;
                    OnPropertyChanged("Path", oldValue, value);
                }
                else { this.path = value; }
            }
        }

        public string CultureKey
        {
            get { return cultureKey; }
            set {

                if (this.NotifyEnabled)
                {
                    string oldValue = this.cultureKey;
                    this.cultureKey = value;
                    OnPropertyChanged("CultureKey", oldValue, value);
                }
                else
                {
                    this.cultureKey = value;
                }
            }
        }

        /// <summary>
        /// Setting IsDesc to the value it already has still raises a change, because the setter
        /// does not compare.
        /// </summary>
        public bool IsDesc
        {
            get { return isDesc; }
            set
            {
                if (NotifyEnabled)
                {
                    bool oldVal = this.isDesc;
                    this.isDesc = value;
                    OnPropertyChanged("IsDesc", oldVal, value);
                }
                else {
                    this.isDesc = value;
                }
            }
        }
    }
}
