/*
 * Describes a page layout: a template string and a list of parts, with the list built lazily and
 * this layout as its owner.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("layout")]
	public  class LayoutInfo : ValueChangeNotifier
    {
        private string template;
        private NoKeyNotifierList<PartInfo> parts;
        public string Template
        {
            get { return template; }
            set {
                if (NotifyEnabled)
                {

                    string oldValue = this.Template;
                    this.template = value;
                    OnPropertyChanged("Template", oldValue, value);
                }
                else
                {
                    this.template = value;
                }
            }
        }
        public NoKeyNotifierList<PartInfo> Parts
        {
            get {

                if (parts == null)
                {
                    parts = new NoKeyNotifierList<PartInfo>(this, "Parts");
                }
                return parts;
            }
            set {
                // Unlike the lazy getter, this assignment raises no change and passes no owner;
                // assigning null makes the next read create a fresh empty list.
                parts = value;
            }
        }
	}
}
