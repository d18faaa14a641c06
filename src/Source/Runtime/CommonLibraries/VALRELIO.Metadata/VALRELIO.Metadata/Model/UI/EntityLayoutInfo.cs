/*
 * Holds the layout settings for an entity view: the layout style, row and column counts,
 * per-column widths and label width, each with a default set by its field initializer. Every
 * setter follows one pattern: when NotifyEnabled is true it reads the old value, stores the new
 * one, then calls OnPropertyChanged with the property name and the old and new values; otherwise
 * it only stores. No setter compares old and new, so assigning an equal value still raises a
 * change.
 */
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Listener;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public class EntityLayoutInfo : ValueChangeNotifier
    {
        private LayoutStyle layoutStyle=LayoutStyle.HorizontalFlow;
        private int rowCount = 1;
        private int colCount = 3;
        /// <summary>
        /// Widths are kept as one bracketed text list, not as numbers; the default has three
        /// entries of 300, matching the default colCount of 3. Changing ColCount does not rewrite
        /// this string, and nothing in this class keeps the count and the list in step.
        /// </summary>
        private string colWidths = "[300,300,300]";
        private int labelWidth = 60;
        public EntityLayoutInfo() {

        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                if (this.NotifyEnabled)
                {
                    // The old value is captured before the field is overwritten; otherwise
                    // OnPropertyChanged would receive the new value twice.
                    int oldVal = this.RowCount;
                    this.rowCount = value;
                    OnPropertyChanged("RowCount", oldVal, value);
                }
                else {
                    this.rowCount = value;
                }
            }
        }
        public int ColCount
        {
            get { return colCount; }
            set
            {
                if (this.NotifyEnabled)
                {
                    int oldVal = this.ColCount;
                    this.colCount = value;
                    OnPropertyChanged("ColCount", oldVal, value);
                }
                else {

                    this.colCount = value;
                }
            }
        }
        public string ColWidths
        {
            get { return colWidths; }
            set {
                if (this.NotifyEnabled)
                {
                    string oldVal = this.ColWidths;
                    this.colWidths = value;
                    OnPropertyChanged("ColWidths", oldVal, value);
                }
                else {

                    this.colWidths = value;
                }
            }
        }
        public int LabelWidth
        {
            get { return labelWidth; }
            set {
                if (this.NotifyEnabled)
                {
                    int oldVal = this.LabelWidth;
                    this.labelWidth = value;

                    OnPropertyChanged("LabelWidth", oldVal, value);
                }
                else {
                    this.labelWidth = value;
                }
            }
        }
        public LayoutStyle LayoutStyle
        {
            get { return layoutStyle; }
            set {
                if (this.NotifyEnabled)
                {
                    LayoutStyle oldVal = this.LayoutStyle;
                    this.layoutStyle = value;

                    OnPropertyChanged("LayoutStyle", oldVal, value);
                }
                else {
                    this.layoutStyle = value;
                }
            }
        }
    }
}
