/*
 * Holds the settings for a hyperlink: the URL and its UrlType, a target, the page height and
 * width, and a list of parameters. It derives from ValueChangeNotifier rather than the metadata
 * base, so it has no owner-aware hook. Each setter assigns and, when NotifyEnabled is true, raises
 * OnPropertyChanged with the old and new value. The parameter list is created on first read, and
 * Reset empties the URL and drops the list.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("hyperlink")]
    public class HyperlinkInfo : ValueChangeNotifier, IHyperlinkInfo
    {
        private UrlType urlType;
        private string url = string.Empty;
        private string target;
        /// <summary>
        /// Defaults: 480 high and 640 wide, an empty URL and a null target; the constructor sets
        /// UrlType to PageModel.
        /// </summary>
        private int pageHeight = 480;
        private int pageWidth = 640;
        private MetadataList<IParameterInfo> @params;

        public HyperlinkInfo()
        {
            this.urlType = UrlType.PageModel;
        }
        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    var oldValue = this.Url;
                    this.url = value;
                    this.OnPropertyChanged("Url", oldValue, value);
                }
                else
                {
                    this.url = value;
                }
            }
        }
        public UrlType UrlType
        {
            get
            {
                return this.urlType;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    UrlType oldValue = this.urlType;
                    this.urlType = value;
                    this.OnPropertyChanged("UrlType", oldValue, value);
                }
                else
                {
                    urlType = value;
                }
            }
        }

        public string Target
        {
            get
            {
                return this.target;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    var oldValue = this.target;
                    this.target = value;
                    this.OnPropertyChanged("Target", oldValue, value);
                }
                else
                {
                    this.target = value;
                }
            }
        }
        public int PageHeight
        {
            get
            {
                return this.pageHeight;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    int oldValue = this.pageHeight;
                    this.pageHeight = value;
                    this.OnPropertyChanged("PageHeight", oldValue, value);
                }
                else
                {
                    this.pageHeight = value;
                }
            }
        }
        public int PageWidth
        {
            get
            {
                return this.pageWidth;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    int oldValue = this.pageWidth;
                    this.pageWidth = value;
                    this.OnPropertyChanged("PageWidth", oldValue, value);
                }
                else
                {
                    this.pageWidth = value;
                }
            }
        }
        /// <summary>
        /// Created lazily with this hyperlink as owner under the name "Params"; after Reset, the
        /// next read creates a new empty list.
        /// </summary>
        public MetadataList<IParameterInfo> Params
        {
            get
            {
                if (@params == null)
                {
                    @params = new MetadataList<IParameterInfo>(this, "Params");
                }
                return @params;
            }
        }
        /// <summary>
        /// Writes the fields directly, so no property-change event is raised for Url, and Target,
        /// UrlType, PageHeight and PageWidth keep their values. The list is cleared before it is
        /// dropped, so any caller still holding the old list sees it empty.
        /// </summary>
        public void Reset()
        {
            this.url = string.Empty;
            if (@params != null)
            {
                this.@params.Clear();
            }
            @params = null;
        }
    }
}
