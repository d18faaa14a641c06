/*
 * Describes one field placed on a form: how many grid columns and rows it spans, its position in
 * the ordering, and whether it is hidden or laid out inside the grid. Each setter stores the value
 * and, only while NotifyEnabled is true, reports the old and new values through OnPropertyChanged
 * under the property's name.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;
using VALRELIO.Runtime.Metadata.Model.UI;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("formField")]
    public class FormFieldInfo : BaseField, IFormFieldInfo
    {
        /// <summary>
        /// Spans start at 1, so a new field occupies a single cell; order starts at 0, and a new
        /// field is visible and placed in the grid.
        /// </summary>
        private int colSpan = 1;
        private int rowSpan = 1;
        private int order=0;
        private bool isInGrid = true;

        private bool hidden=false;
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
                else {
                    this.rowSpan = value;
                }
            }
        }
        public int Order
        {

            get { return order; }
            set {
                if (NotifyEnabled)
                {
                    int oldVal = this.Order;
                    this.order = value;
                    OnPropertyChanged("Order", oldVal, value);
                }
                else {
                    this.order = value;
                }
            }
        }

        public bool Hidden
        {
            get { return this.hidden; }
            set {
                if (NotifyEnabled)
                {
                    bool oldVal = this.hidden;
                    this.hidden = value;
                    this.OnPropertyChanged("Hidden", oldVal, value);
                }
                else
                {
                    this.hidden = value;
                }
            }
        }

        /// <summary>
        /// Defaults to true, so a field leaves the grid only when this is set to false; the setter
        /// raises a change even when the value is unchanged.
        /// </summary>
        public bool IsInGrid
        {
            get { return this.isInGrid; }
            set {
                if (NotifyEnabled)
                {
                    bool oldVal = this.IsInGrid;
                    this.isInGrid = value;
                    this.OnPropertyChanged("IsInGrid", oldVal, value);
                }
                else
                {
                    this.isInGrid = value;
                }
            }
        }
    }
}
