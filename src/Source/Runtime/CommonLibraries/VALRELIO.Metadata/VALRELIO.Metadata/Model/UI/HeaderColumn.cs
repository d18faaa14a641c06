/*
 * Describes one header cell of a grid: its multilingual caption and how many columns and rows it
 * spans, both spans starting at 1. The caption is an owner-aware object, so the constructor
 * creates an empty one and registers it through OnOwnerAwareFieldChanged with null as the previous
 * value. Text is therefore non-null until someone assigns null.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("headerColumn")]
    public class HeaderColumnInfo : ValueChangeNotifier, IHeaderColumnInfo
    {
        private MultilingualField text;
        private int colSpan = 1;
        private int rowSpan = 1;
        public HeaderColumnInfo() {
            this.text = new MultilingualField();
            OnOwnerAwareFieldChanged(null, this.text, "Text");
        }
        public MultilingualField Text
        {
            get { return text; }
            set
            {
                MultilingualField oldValue = this.Text;
                this.text = value;

                // The owner-aware handoff runs on every assignment, regardless of NotifyEnabled,
                // and before the property-changed event; only that event is gated by
                // NotifyEnabled.
                OnOwnerAwareFieldChanged(oldValue, value, "Text");
                if (this.NotifyEnabled)
                {
                    OnPropertyChanged("Text", oldValue, value);
                }
            }
        }
        public int ColSpan
        {
            get { return this.colSpan; }
            set {
                if (NotifyEnabled)
                {
                    int oldVal = this.ColSpan;
                    this.colSpan = value;
                    OnPropertyChanged("ColSpan", oldVal, value);
                }
                else {
                    this.colSpan = value;
                }
            }
        }
        public int RowSpan
        {
            get { return this.rowSpan; }
            set {
                if (NotifyEnabled)
                {
                    int oldVal = this.RowSpan;
                    this.rowSpan = value;

                    OnPropertyChanged("RowSpan", oldVal, value);
                }
                else
                {
                    this.rowSpan = value;
                }
            }
        }

       
    }
}
